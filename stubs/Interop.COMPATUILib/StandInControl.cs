// A plain stand-in, not the real control: what the SelectFile and ProgView stand-ins share, their
// colour, enabled state and keyboard accelerators, kept as the wrappers set them.
using System.Collections.Generic;

namespace COMPATUILib
{
    public abstract class StandInControl
    {
        private readonly Dictionary<int, string> accelCmds = new Dictionary<int, string>();

        public uint BackColor { get; set; }

        public bool Enabled { get; set; }

        public string ExternAccel { get; set; }

        public void set_AccelCmd(int lCmd, string pVal)
        {
            accelCmds[lCmd] = pVal;
        }

        public string get_AccelCmd(int lCmd)
        {
            string pVal;
            accelCmds.TryGetValue(lCmd, out pVal);
            return pVal;
        }

        public void ClearAccel()
        {
            accelCmds.Clear();
        }

        public void ClearExternAccel()
        {
            ExternAccel = null;
        }
    }
}
