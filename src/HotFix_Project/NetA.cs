/*
 * Plain data holders: an action code paired with a string payload, and request shapes that carry a
 * username and password or an integer sex value.
 */
namespace HotFix_Project
{
    /// <summary>
    /// 动作
    /// </summary>
    public class NetA
    {
        public ActionCode actionCode;
        public string data;

        public NetA(ActionCode _actionCode, string _data)
        {
            this.actionCode = _actionCode;
            this.data = _data;
        }
    }

    public class LoginReq
    {
        public string userName { set; get; }
        public string passWord { set; get; }
    }

    public class UnPackLoginReq
    {
        public string userName { set; get; }
        public string passWord { set; get; }
    }

    public class CreateRoleReq
    {
        public int sex { set; get; }
    }
}
