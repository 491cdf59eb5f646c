namespace VBTools.My
{
    /// <summary>
    /// My.Application
    /// </summary>
    internal class MyApplication : Microsoft.VisualBasic.ApplicationServices.ApplicationBase
    {
    }
}
