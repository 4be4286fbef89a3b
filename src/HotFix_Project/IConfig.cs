/*
 * Configuration row contract exposing one read-only integer Key.
 */
namespace HotFix_Project
{
    public interface IConfig
    {
        int Key {
            get;
        }
    }
}
