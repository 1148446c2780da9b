// Stand-in for the LC driver framework's parsed actual value (outside code): "NAME a,b" becomes Cmd "NAME" and Args [a, b].
namespace Agilent.LCDrivers.Common.ModuleAccess
{
    public class ActualsData
    {
        public ActualsData(string data)
        {
            data = (data ?? string.Empty).Trim();
            int space = data.IndexOf(' ');
            Cmd = space < 0 ? data : data.Substring(0, space);
            string arguments = space < 0 ? string.Empty : data.Substring(space + 1).Trim();
            Args = arguments.Length == 0 ? new string[0] : arguments.Split(',');
            for (int i = 0; i < Args.Length; i++)
                Args[i] = Args[i].Trim();
        }

        public string Cmd { get; private set; }

        public string[] Args { get; private set; }
    }
}
