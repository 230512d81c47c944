// A plain stand-in for the SelectFile ActiveX control, which this machine doesn't have. It draws no
// browse dialog: Choose plays the user's choice in it.
using System.IO;

namespace COMPATUILib
{
    public class SelectFile : StandInControl, ISelectFile
    {
        private _ISelectFileEvents sink;

        public int BackStyle { get; set; }

        public string BrowseTitle { get; set; }

        public string BrowseFilter { get; set; }

        public string BrowseInitialDirectory { get; set; }

        public int BrowseFlags { get; set; }

        public string FileName { get; set; }

        public int ErrorCode { get; private set; }

        public string BrowseBtnCaption { get; set; }

        /// <summary>
        /// Connects the sink that gets StateChanged and SelectionComplete, as the control's
        /// connection point does.
        /// </summary>
        public void Advise(_ISelectFileEvents sink)
        {
            this.sink = sink;
        }

        /// <summary>
        /// The user picks fileName, taken relative to BrowseInitialDirectory. ErrorCode is 0 when
        /// the file exists, else 2 (file not found).
        /// </summary>
        public void Choose(string fileName)
        {
            FileName = Path.Combine(BrowseInitialDirectory ?? "", fileName);
            bool exists = File.Exists(FileName);
            ErrorCode = exists ? 0 : 2;
            sink?.StateChanged(ErrorCode);
            if (exists)
            {
                sink?.SelectionComplete();
            }
        }
    }
}
