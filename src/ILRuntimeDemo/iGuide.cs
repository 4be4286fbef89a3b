/*
 * Declares the guide contract of parameterless Init, Enter and Update methods.
 */
namespace ILRuntimeDemo
{
    /// <summary>
    /// 引导
    /// </summary>
    public interface iGuide
    {
        void Init();
        void Enter();
        void Update();
    }
}
