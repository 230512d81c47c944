/*
 * These tests exercise the wrappers with no ocx attached. Member access is expected to throw
 * InvalidActiveXStateException, whose text names the kind of access and the member, while
 * BackColor and Enabled still work. The multicasters must raise the wrapper's events with the
 * wrapper as sender and not fail when nothing is subscribed. DetachSink must be callable before
 * anything was connected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using AxCOMPATUILib;
using Xunit;

public class WrapperTests
{
    static void Throws(string expected, Action use)
    {
        // The exception's ToString is compared against strings of the form kind:member.
        Assert.Equal(expected, Assert.Throws<AxHost.InvalidActiveXStateException>(use).ToString());
    }

    [Fact]
    public void BeforeAnOcxIsAttachedMembersThrowWhileBackColorAndEnabledStayOnTheBase()
    {
        var picker = new AxSelectFile();
        // The discard turns the property read into a statement that the lambda can hold.
        Throws("PropertyGet:FileName", () => _ = picker.FileName);
        Throws("PropertySet:BackStyle", () => picker.BackStyle = 1);
        Throws("Invoke:get_AccelCmd", () => picker.get_AccelCmd(1));
        var list = new AxProgView();
        Throws("PropertyGet:SelectionName", () => _ = list.SelectionName);
        Throws("PropertySet:ExcludeFiles", () => list.ExcludeFiles = "a.exe");
        Throws("Invoke:PopulateList", () => list.PopulateList());

        // These properties live on the AxHost base and take a Color, so they need no ocx.
        picker.BackColor = list.BackColor = Color.Teal;
        picker.Enabled = list.Enabled = false;
        Assert.Equal(Color.Teal, picker.BackColor);
        Assert.Equal(Color.Teal, list.BackColor);
        Assert.False(picker.Enabled);
        Assert.False(list.Enabled);
    }

    [Fact]
    public void MulticastersRaiseTheControlsOwnEventsWithTheControlAsSender()
    {
        var picker = new AxSelectFile();
        var list = new AxProgView();
        var pickerSink = new AxSelectFileEventMulticaster(picker);
        var listSink = new AxProgViewEventMulticaster(list);
        // With no handlers subscribed yet, these calls must not throw. They add nothing to seen,
        // which is created only afterwards.
        pickerSink.StateChanged(2);
        pickerSink.SelectionComplete();
        listSink.ProgramListReady();
        listSink.DblClk(3);

        var seen = new List<string>();
        // The sender is compared by reference, so True means the wrapper itself was passed as the
        // sender.
        picker.StateChanged += (s, e) => seen.Add((s == picker) + " StateChanged " + e.lState);
        picker.SelectionComplete += (s, e) => seen.Add((s == picker) + " SelectionComplete");
        list.ProgramListReady += (s, e) => seen.Add((s == list) + " ProgramListReady");
        list.DblClk += (s, e) => seen.Add((s == list) + " DblClk " + e.lFlags);
        pickerSink.StateChanged(2);
        pickerSink.SelectionComplete();
        listSink.ProgramListReady();
        listSink.DblClk(3);
        Assert.Equal(new[] { "True StateChanged 2", "True SelectionComplete", "True ProgramListReady", "True DblClk 3" }, seen);
    }

    [Fact]
    public void DetachSinkWithNoCookieDoesNotThrow()
    {
        foreach (AxHost control in new AxHost[] { new AxSelectFile(), new AxProgView() })
        {
            // DetachSink is non-public, so it is reached by reflection. Any exception it threw
            // would come back wrapped in TargetInvocationException and fail the test.
            control.GetType().GetMethod("DetachSink", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, null);
        }
    }
}
