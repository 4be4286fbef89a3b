/*
 * On its first frame, logs a fixed message and then the name of the object holding img_A, which
 * must be assigned beforehand.
 */
using UnityEngine;
using UnityEngine.UI;

public class AAA : MonoBehaviour
{
    public Image img_A;
    public Image img_B;
    public Text text_A;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("bbbb");
        Debug.Log(img_A.name);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
