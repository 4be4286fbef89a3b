/*
 * The test manager that GameRoot starts first. It holds nothing; its Init is ManagerBase's.
 */
namespace HotFix_Project
{
    /// <summary>
    /// 测试
    /// </summary>
    public class TestManager : ManagerBase<TestManager>
    {
    }
}
