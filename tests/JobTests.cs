using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AxCOMPATUILib;
using COMPATUILib;
using Xunit;

public class JobTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this initializer gives every test its own
    /// randomly named directory.
    /// </summary>
    readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
    readonly List<string> seen = new List<string>();

    public void Dispose()
    {
        // The recursive delete also removes the files each test wrote.
        Directory.Delete(folder, true);
    }

    static T Attach<T>(AxHost wrapper, T ocx)
    {
        wrapper.GetType().GetField("ocx", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(wrapper, ocx);
        return ocx;
    }

    [Fact]
    public void PickingAFileReportsItsStateAndCompletesOnlyWhenItExists()
    {
        // An empty file is enough, because Choose only checks that the file exists.
        File.WriteAllText(Path.Combine(folder, "a.txt"), "");
        var picker = new AxSelectFile();
        var dialog = Attach(picker, new SelectFile());
        dialog.Advise(new AxSelectFileEventMulticaster(picker));
        picker.StateChanged += (s, e) => seen.Add(e.lState + " " + Path.GetFileName(picker.FileName) + " " + picker.ErrorCode);
        picker.SelectionComplete += (s, e) => seen.Add("complete");
        picker.BrowseInitialDirectory = folder;

        dialog.Choose("a.txt");
        Assert.Equal(Path.Combine(folder, "a.txt"), picker.FileName);
        dialog.Choose("b.txt");
        // a.txt exists, giving "0 a.txt 0" and then "complete". b.txt is missing, giving "2 b.txt
        // 2" with no completion.
        Assert.Equal(new[] { "0 a.txt 0", "complete", "2 b.txt 2" }, seen);
    }

    [Fact]
    public void AcceleratorsAreKeptByCommandUntilCleared()
    {
        var picker = new AxSelectFile();
        var list = new AxProgView();
        Attach(picker, new SelectFile());
        Attach(list, new ProgView(folder));
        picker.set_AccelCmd(1, "Ctrl+O");
        picker.set_AccelCmd(2, "Ctrl+B");
        // The chained assignment stores "Alt+F" on list first, then hands the same value to
        // picker.
        picker.ExternAccel = list.ExternAccel = "Alt+F";
        list.set_AccelCmd(1, "Ctrl+L");
        Assert.Equal("Ctrl+O Ctrl+B Ctrl+L", picker.get_AccelCmd(1) + " " + picker.get_AccelCmd(2) + " " + list.get_AccelCmd(1));

        picker.ClearAccel();
        list.ClearExternAccel();
        Assert.Null(picker.get_AccelCmd(2));
        Assert.Equal("Alt+F", picker.ExternAccel);
        Assert.Null(list.ExternAccel);
        Assert.Equal("Ctrl+L", list.get_AccelCmd(1));
    }

    [Fact]
    public void ProgramsAreListedSelectedAndGetTheirKeys()
    {
        foreach (string name in new[] { "a.exe", "b.exe", "c.exe", "d.txt" })
        {
            File.WriteAllText(Path.Combine(folder, name), "");
        }
        var list = new AxProgView();
        var view = Attach(list, new ProgView(folder));
        view.Advise(new AxProgViewEventMulticaster(list));
        list.ProgramListReady += (s, e) => seen.Add(string.Join(" ", view.Items.ConvertAll(Path.GetFileName)));
        list.DblClk += (s, e) => seen.Add("DblClk " + e.lFlags);
        // This must be set before PopulateList. With b.exe excluded and d.txt not matching *.exe,
        // Items becomes a.exe and c.exe in ordinal order.
        list.ExcludeFiles = "b.exe";
        list.PopulateList();

        string c = Path.Combine(folder, "c.exe");
        object keys = "Ctrl+1";
        // c.exe has no keys yet, so null comes back. The second update then hands back "Ctrl+1".
        Assert.Equal(1, list.UpdateListItem(c, ref keys));
        Assert.Null(keys);
        keys = "Ctrl+2";
        Assert.Equal(1, list.UpdateListItem(c, ref keys));
        Assert.Equal("Ctrl+1", keys);
        // b.exe is excluded and so not listed, which gives 0 and leaves keys unchanged.
        Assert.Equal(0, list.UpdateListItem(Path.Combine(folder, "b.exe"), ref keys));

        view.DoubleClick(1, 4);
        // The double-click only highlighted c.exe (index 1), so nothing is selected until
        // GetSelectedItem runs.
        Assert.Null(list.SelectionName);
        list.GetSelectedItem();
        Assert.Equal("c.exe", list.SelectionName);
        // Class 0 gives the full path and class 1 the stored keys. Any other class, here 2, gives
        // null.
        Assert.Equal(new object[] { c, "Ctrl+2", null }, new[] { list.GetSelectionInformation(0), list.GetSelectionInformation(1), list.GetSelectionInformation(2) });
        Assert.Equal(new[] { "a.exe c.exe", "DblClk 4" }, seen);
    }
}
