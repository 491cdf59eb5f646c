namespace VBTools.My
{
    /// <summary>
    /// My.Computer
    /// </summary>
    internal class MyComputer : Microsoft.VisualBasic.Devices.Computer
    {
    }
}
