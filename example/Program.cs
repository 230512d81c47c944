// The library's example: an AxSelectFile and an AxProgView at work on the folder given on the
// command line, each hosting a stand-in control from stubs/.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxCOMPATUILib;
using COMPATUILib;

static class Program
{
    static void Main(string[] args)
    {
        // The folder must be given as the first argument, or args[0] throws. GetFullPath turns a
        // relative folder into an absolute one, so the paths that Choose builds and ProgView lists
        // come out in full.
        string folder = Path.GetFullPath(args[0]);

        var picker = new AxSelectFile();
        // No ocx is attached yet, so the wrapper's FileName getter throws
        // InvalidActiveXStateException, as WrapperTests also checks.
        try
        {
            Console.WriteLine("FileName: " + picker.FileName);
        }
        catch (AxHost.InvalidActiveXStateException e)
        {
            Console.WriteLine("used before a control is attached: " + e);
        }
        var dialog = Attach(picker, new SelectFile());
        dialog.Advise(new AxSelectFileEventMulticaster(picker));
        picker.StateChanged += (s, e) => Console.WriteLine(
            "StateChanged: lState " + e.lState + ", FileName " + picker.FileName + ", ErrorCode " + picker.ErrorCode);
        picker.SelectionComplete += (s, e) => Console.WriteLine("SelectionComplete: " + picker.FileName);
        picker.BrowseTitle = "Pick a file";
        picker.BrowseFilter = "All files (*.*)|*.*";
        // This must be set before Choose, which joins the chosen name onto it.
        picker.BrowseInitialDirectory = folder;
        picker.BrowseFlags = 1;
        picker.BrowseBtnCaption = "Browse...";
        Console.WriteLine("browse: '" + picker.BrowseTitle + "', " + picker.BrowseFilter + ", in " + picker.BrowseInitialDirectory
            + ", flags " + picker.BrowseFlags + ", button '" + picker.BrowseBtnCaption + "'");
        // The folder must hold at least one file, or First throws. That file exists, so
        // StateChanged reports 0 and SelectionComplete follows.
        dialog.Choose(Path.GetFileName(Directory.GetFiles(folder).First()));
        // A missing file gives lState and ErrorCode 2, and no SelectionComplete.
        dialog.Choose("not-in-the-folder.txt");
        picker.set_AccelCmd(1, "Ctrl+O");
        picker.set_AccelCmd(2, "Ctrl+B");
        picker.ExternAccel = "Alt+F";
        Console.WriteLine("accelerators: 1 " + picker.get_AccelCmd(1) + ", 2 " + picker.get_AccelCmd(2) + ", extern " + picker.ExternAccel);
        picker.ClearAccel();
        picker.ClearExternAccel();
        // After clearing, the getters give null, which concatenation prints as an empty string
        // between the quotes.
        Console.WriteLine("cleared: 1 '" + picker.get_AccelCmd(1) + "', 2 '" + picker.get_AccelCmd(2) + "', extern '" + picker.ExternAccel + "'");
        picker.BackStyle = 1;
        picker.Enabled = false;
        Console.WriteLine("BackStyle " + picker.BackStyle);

        var list = new AxProgView();
        var view = Attach(list, new ProgView(folder));
        view.Advise(new AxProgViewEventMulticaster(list));
        // The folder needs at least one .exe file. The first one GetFiles returns is excluded from
        // the list that PopulateList builds.
        list.ExcludeFiles = Path.GetFileName(Directory.GetFiles(folder, "*.exe").First());
        Console.WriteLine("ExcludeFiles: " + list.ExcludeFiles);
        list.ProgramListReady += (s, e) => Console.WriteLine("ProgramListReady: " + string.Join(", ", view.Items.Select(Path.GetFileName)));
        list.DblClk += (s, e) =>
        {
            // DoubleClick only highlights an item. Copying it into the selection here is what
            // makes SelectionName and GetSelectionInformation describe the clicked item.
            list.GetSelectedItem();
            Console.WriteLine("DblClk: lFlags " + e.lFlags + ", SelectionName " + list.SelectionName + ", path "
                + list.GetSelectionInformation(0) + ", keys " + list.GetSelectionInformation(1));
        };
        list.PopulateList();
        // Items must not be empty, so a second .exe is needed besides the excluded one. With
        // exactly one listed program, both double-clicks hit the same item.
        view.DoubleClick(0, 1);
        view.DoubleClick(view.Items.Count - 1, 2);
        object keys = "Ctrl+1";
        // The first update of a listed program returns 1 and hands back its former keys, null at
        // first, so "none" is printed.
        int result = list.UpdateListItem(view.Items[0], ref keys);
        Console.WriteLine("UpdateListItem " + Path.GetFileName(view.Items[0]) + ": " + result + ", keys handed back: " + (keys ?? "none"));
        keys = "Ctrl+2";
        // A path that is not in Items returns 0 and leaves keys as "Ctrl+2".
        result = list.UpdateListItem(Path.Combine(folder, "not-listed.exe"), ref keys);
        Console.WriteLine("UpdateListItem not-listed.exe: " + result + ", keys handed back: " + keys);
        list.CancelPopulateList();
        list.set_AccelCmd(1, "Ctrl+L");
        Console.WriteLine("accelerator 1: " + list.get_AccelCmd(1));
        list.ClearAccel();
        Console.WriteLine("cleared: '" + list.get_AccelCmd(1) + "'");
    }

    /// <summary>Mono's AxHost can't create the ActiveX control, so this does its part: it hands the wrapper its ocx.</summary>
    static T Attach<T>(AxHost wrapper, T ocx)
    {
        // GetField with NonPublic finds no private field declared on a base class, so "ocx" must
        // be declared on the wrapper type itself. Otherwise GetField gives null and SetValue
        // throws NullReferenceException.
        wrapper.GetType().GetField("ocx", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(wrapper, ocx);
        return ocx;
    }
}
