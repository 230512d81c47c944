// A plain stand-in for the ProgView ActiveX control, which this machine doesn't have. It lists the
// programs of one folder and draws nothing: Items is what it would show, and DoubleClick plays the
// user's double-click on one of them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace COMPATUILib
{
    public class ProgView : StandInControl, IProgView
    {
        private readonly string folder;
        private readonly Dictionary<string, object> keys = new Dictionary<string, object>();
        private _IProgViewEvents sink;
        private string highlighted;
        private string selection;

        public ProgView(string folder)
        {
            this.folder = folder;
        }

        /// <summary>The full paths of the listed programs.</summary>
        public List<string> Items { get; } = new List<string>();

        public string ExcludeFiles { get; set; }

        public object SelectionName
        {
            get { return Path.GetFileName(selection); }
        }

        public void Advise(_IProgViewEvents sink)
        {
            this.sink = sink;
        }

        /// <summary>
        /// Lists the folder's *.exe files but those named in ExcludeFiles (separated by ';'), then
        /// raises ProgramListReady.
        /// </summary>
        public void PopulateList()
        {
            string[] excluded = (ExcludeFiles ?? "").Split(';');
            Items.Clear();
            Items.AddRange(Directory.GetFiles(folder, "*.exe")
                .Where(path => !excluded.Contains(Path.GetFileName(path), StringComparer.OrdinalIgnoreCase))
                .OrderBy(path => path, StringComparer.Ordinal));
            sink?.ProgramListReady();
        }

        /// <summary>PopulateList fills the list at once, so there is no fill under way to stop.</summary>
        public void CancelPopulateList()
        {
        }

        public void DoubleClick(int index, int lFlags)
        {
            highlighted = Items[index];
            sink?.DblClk(lFlags);
        }

        public void GetSelectedItem()
        {
            selection = highlighted;
        }

        /// <summary>0: the selection's full path; 1: its keys; null for any other number.</summary>
        public object GetSelectionInformation(int lInformationClass)
        {
            object info = null;
            if (lInformationClass == 0)
            {
                info = selection;
            }
            else if (lInformationClass == 1 && selection != null)
            {
                keys.TryGetValue(selection, out info);
            }
            return info;
        }

        /// <summary>
        /// Stores pKeys on the listed program at pTarget and hands back its former keys; 0 when no
        /// listed program has that path.
        /// </summary>
        public int UpdateListItem(string pTarget, ref object pKeys)
        {
            if (!Items.Contains(pTarget))
            {
                return 0;
            }
            object former;
            keys.TryGetValue(pTarget, out former);
            keys[pTarget] = pKeys;
            pKeys = former;
            return 1;
        }
    }
}
