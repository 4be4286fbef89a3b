/*
 * When the Z key is released, asks the assigned DrawCircle to rebuild its outline from the two
 * transforms.
 */
using UnityEngine;

public class Test_drawCircle : MonoBehaviour
{
    public DrawCircle drawCircle;

    public Transform trs1;
    public Transform trs2;
    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Z))
        {
            drawCircle.SetTrsCircle(trs1, trs2);
        }    
    }
}
