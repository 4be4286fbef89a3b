/*
 * Holds one row of nine integer columns sharing a Zhanli suffix, each read by its field name;
 * AfterInit does nothing.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class PowerList_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public int mhbZhanli;
    public int wjmZhanli;
    public int tyjZhanli;
    public int lwcZhanli;
    public int ztsZhanli;
    public int smslZhanli;
    public int tzgZhanli;
    public int qlbqfZhanli;
    public int wqjZhanli;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
