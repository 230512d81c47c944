// Stands in for the interop assembly that Windows makes from the COMPATUILib type library: the
// interfaces of its two ActiveX controls, with the members that the AxCOMPATUILib wrappers call.
namespace COMPATUILib
{
    public interface ISelectFile
    {
        uint BackColor { get; set; }
        int BackStyle { get; set; }
        bool Enabled { get; set; }
        string BrowseTitle { get; set; }
        string BrowseFilter { get; set; }
        string BrowseInitialDirectory { get; set; }
        int BrowseFlags { get; set; }
        string FileName { get; set; }
        int ErrorCode { get; }
        string ExternAccel { get; set; }
        string BrowseBtnCaption { get; set; }
        void ClearExternAccel();
        void ClearAccel();
        void set_AccelCmd(int lCmd, string pVal);
        string get_AccelCmd(int lCmd);
    }

    public interface _ISelectFileEvents
    {
        void StateChanged(int lState);
        void SelectionComplete();
    }

    public interface IProgView
    {
        uint BackColor { get; set; }
        bool Enabled { get; set; }
        object SelectionName { get; }
        string ExternAccel { get; set; }
        string ExcludeFiles { get; set; }
        void ClearExternAccel();
        void ClearAccel();
        void set_AccelCmd(int lCmd, string pVal);
        string get_AccelCmd(int lCmd);
        void CancelPopulateList();
        int UpdateListItem(string pTarget, ref object pKeys);
        void PopulateList();
        object GetSelectionInformation(int lInformationClass);
        void GetSelectedItem();
    }

    public interface _IProgViewEvents
    {
        void ProgramListReady();
        void DblClk(int lFlags);
    }
}
