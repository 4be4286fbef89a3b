/*
 * Holds one incident row with text and two options, A and B. Each option has its own money type
 * and amount. Nothing is parsed after load.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Incident_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string name;
    public string text;
    public string optionA_Text;
    public int optionA_MoneyTpye;
    public int optionA_MoneyNum;
    public string optionB_Text;
    public int optionB_MoneyTpye;
    public int optionB_MoneyNum;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
