/*
 * A TabControl whose tabs can be locked. While selection is disabled outside design mode, it
 * cancels user-initiated Selecting events, and WndProc answers one specific window message itself
 * instead of passing it to the base control. Code that changes the tab through SetSelectedIndex or
 * SetSelectedTab raises selectingInternally around the assignment, so the Selecting handler lets
 * that change through.
 */
using System;
using System.Windows.Forms;

public sealed class GuardedTabControl : System.Windows.Forms.TabControl  
{
    private bool selectingInternally = false;
    private bool selectionEnabled = true;
    
    public GuardedTabControl()
    {
        this.Selecting += new TabControlCancelEventHandler(this.OnSelecting);
    }

    public bool GetSelectionEnabled()
    {
        return this.selectionEnabled;
    }
    public void SetSelectionEnabled(bool value)
    {
        selectionEnabled = value;
    }

    public int GetSelectedIndex()
    {
        return this.SelectedIndex;
    }
    public void SetSelectedIndex(int value)
    {
        // The flag lets OnSelecting tell this programmatic change from a user click. It is cleared
        // right afterwards, so later clicks are guarded again.
        selectingInternally = true;
        this.SelectedIndex = value;
        selectingInternally = false;
    }

    public TabPage GetSelectedTab()
    {
        return this.SelectedTab;
    }

    public void SetSelectedTab(TabPage value)
    {
        selectingInternally = true;
        this.SelectedTab = value;
        selectingInternally = false;
    }

    protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
    {
        // Clearing the flag before key handling makes keyboard tab switches count as user changes,
        // so they are cancelled while selection is disabled.
        selectingInternally = false;
        return base.ProcessCmdKey(ref msg, keyData);
    }

    public void OnSelecting(object sender, TabControlCancelEventArgs e)
    {

        if (GetSelectionEnabled() == false)
        {
            if (this.DesignMode == false)
            {
                if (selectingInternally == false)
                {
                    // Only the Selecting action is cancelled; Deselecting and other actions always
                    // pass.
                    if (e.Action == TabControlAction.Selecting)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }
    }

    protected override void WndProc(ref System.Windows.Forms.Message m)
    {
        try
        {
            // Only this message id is intercepted, and only at run time while selection is
            // disabled; Result is set to 1 and the base handling is skipped. Any exception thrown
            // by the base handling is caught and discarded below.
            if (GetSelectionEnabled() == false && m.Msg == 0x1328 && !DesignMode)
            {
                m.Result = (IntPtr)1;
            }
            else
            {
                base.WndProc(ref m);
            }
        }
        catch
        {
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Removing a freshly built delegate works because delegate removal matches on target
            // and method.
            this.Selecting -= new TabControlCancelEventHandler(this.OnSelecting);
        }
        base.Dispose(disposing);
    }
}
