/*
 * Setup dialog that drives an install through an IInstallContext. On Load, InitializeSetup
 * initializes the context, makes the work directory, reads an INI section into the folder and
 * source controls, and picks the settings or progress page, then starts a two-second one-shot
 * timer. When the timer fires, the window is brought forward, and outside settings mode the
 * installation runs and the form closes. In settings mode, OK validates and saves the INI values,
 * checks application state, may register a service, applies the settings and closes. Browse,
 * check, help, OK and cancel all stop the timer first, so a pending tick does not run after them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// セットアップ画面クラス
internal sealed class SetupForm : Form
{
    /// <summary>
    /// Win32 action codes for reading and writing the foreground lock timeout. The flag value 3
    /// combines SPIF_UPDATEINIFILE (1) and SPIF_SENDCHANGE (2).
    /// </summary>
    private const uint SPI_GETFOREGROUNDLOCKTIMEOUT = 0x2000;
    private const uint SPI_SETFOREGROUNDLOCKTIMEOUT = 0x2001;
    private const uint SPIF_UPDATEINIFILE_SENDCHANGE = 3;
    private const int SW_SHOWNORMAL = 1;

    private IContainer components;
    private GuardedTabControl tabControl;
    private TabPage settingsTabPage;
    private TabPage progressTabPage;
    private ToolStrip toolStrip;
    private ToolStripButton okToolStripButton;
    private ToolStripButton cancelToolStripButton;
    private PictureBox bannerPictureBox;
    /// <summary>
    /// One-shot timer that starts in InitializeSetup and is disabled by its own tick or by any user
    /// action.
    /// </summary>
    private Timer startTimer;
    private HeaderLabel subtitleLabel;
    private HeaderLabel titleLabel;
    private ToolStripButton helpToolStripButton;
    private ToolStripButton checkToolStripButton;
    private GroupBox sourceGroupBox;
    private Label sourceNoteLabel;
    private TextBox customTextBox;
    private RadioButton customRadioButton;
    private RadioButton alternateRadioButton;
    private RadioButton defaultRadioButton;
    private GroupBox folderGroupBox;
    private Label folderNoteLabel;
    private Button browseButton;
    private Label folderLabel;
    private TextBox folderTextBox;
    private ToolStripButton environmentToolStripButton;
    /// <summary>
    /// Every load, save, log and install step goes through this context, which the constructor
    /// assigns.
    /// </summary>
    private IInstallContext context;

    /// <summary>
    /// Two overloads share one entry point: the by-value form sets a value, and the by-ref form
    /// receives the current value into a variable.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
    public static extern bool SystemParametersInfo(uint action, uint param, uint value, uint winIni);

    [DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
    private static extern bool SystemParametersInfo(uint action, uint param, ref uint value, uint winIni);

    [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
    public static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("User32.dll", EntryPoint = "ShowWindowAsync")]
    private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

    //コンストラクタ
    public SetupForm(IInstallContext context)
    {
        this.SetContext(context);
        InitializeComponent();
    }

    #region Properties
    public IInstallContext GetContext()
    {
        return this.context;
    }

    public void SetContext(IInstallContext context)
    {
        this.context = context;
    }

    public string GetTitle()
    {
        return this.titleLabel.Text;
    }

    /// <summary>
    /// DoEvents lets the label repaint at once, because the caller may go on doing long work on the
    /// UI thread.
    /// </summary>
    public void SetTitle(string title)
    {
        this.titleLabel.Text = title;
        Application.DoEvents();
    }

    public string GetSubtitle()
    {
        return this.subtitleLabel.Text;
    }

    public void SetSubtitle(string subtitle)
    {
        this.subtitleLabel.Text = subtitle;
        Application.DoEvents();
    }
    #endregion

    #region Methods
    /// <summary>
    /// 画面を前面に表示する
    /// </summary>
    private void ActivateWindow()
    {
        // Any exception is discarded, so a failed activation never stops the timer tick that calls
        // this method.
        try
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                // Zeroing the foreground lock timeout lets SetForegroundWindow take focus from
                // another process, and the user's value is put back right after.
                uint lockTimeout = 0u;
                SystemParametersInfo(SPI_GETFOREGROUNDLOCKTIMEOUT, 0u, ref lockTimeout, 0u);
                SystemParametersInfo(SPI_SETFOREGROUNDLOCKTIMEOUT, 0u, 0u, SPIF_UPDATEINIFILE_SENDCHANGE);
                ShowWindowAsync(this.Handle, SW_SHOWNORMAL);
                SetForegroundWindow(this.Handle);
                SystemParametersInfo(SPI_SETFOREGROUNDLOCKTIMEOUT, lockTimeout, lockTimeout, SPIF_UPDATEINIFILE_SENDCHANGE);
            }
            // Setting TopMost and then clearing it raises the window above other windows without
            // keeping it always on top.
            this.TopMost = true;
            this.TopMost = false;
        }
        catch
        {
        }
    }

    /// <summary>
    /// 任意入力欄の有効状態を更新する
    /// </summary>
    private void UpdateCustomTextEnabled()
    {
        this.customTextBox.Enabled = this.customRadioButton.Checked;
    }

    /// <summary>
    /// セットアップ初期処理
    /// </summary>
    private bool InitializeSetup()
    {
        // Each step returns false at the first failure, and SetupForm_Load then closes the form.
        // The timer is enabled last, so a tick only happens after every step has succeeded.
        bool result = false;
        this.GetContext().WriteLog(StringTable.Get(1574917282), false);
        if (!this.GetContext().Initialize())
        {
            return result;
        }
        if (!Directory.Exists(this.GetContext().GetWorkDirectory()))
        {
            try
            {
                Directory.CreateDirectory(this.GetContext().GetWorkDirectory());
            }
            catch (Exception ex)
            {
                // The error shows both the directory and the exception message, and setup stops
                // without the directory.
                this.GetContext().ShowError(string.Format(StringTable.Get(1574917259), this.GetContext().GetWorkDirectory(), ex.Message));
                return result;
            }
        }
        if (!LoadSettings())
        {
            return result;
        }
        ShowStartPage();
        this.GetContext().StartSetup();
        this.startTimer.Enabled = true;
        result = true;
        return result;
    }

    /// <summary>
    /// 初期表示ページを設定する
    /// </summary>
    private void ShowStartPage()
    {
        this.Text = this.GetContext().GetApplicationTitle();
        this.SetTitle(StringTable.Get(1574917120));
        SetSubtitle(StringTable.Get(1574917137));
        // Settings mode shows the settings page and any other mode shows the progress page. For
        // the progress page the form shrinks to 186 pixels high, because its labels and banner end
        // at y = 148.
        this.tabControl.SetSelectedTab(this.GetContext().GetSettings().IsSettingsMode() ? this.settingsTabPage : this.progressTabPage);
        if (this.tabControl.GetSelectedTab() == this.progressTabPage)
        {
            this.Height = 186;
        }
    }

    private void CloseForm()
    {
        Close();
    }

    private void Terminate()
    {
    }

    private void SetupForm_FormClosed(object sender, FormClosedEventArgs e)
    {
        Terminate();
    }

    private void SetupForm_Load(object sender, EventArgs e)
    {
        // Closing from Load ends the dialog before the user can act if initialization failed.
        if (!InitializeSetup())
        {
            Close();
        }
    }

    private void okToolStripButton_Click(object sender, EventArgs e)
    {
        ApplySettings();
    }

    /// <summary>
    /// 設定を保存して反映する
    /// </summary>
    private void ApplySettings()
    {
        // Order: stop the timer, save, check state, register the service in mode 2, apply, log
        // history, close. Any failing step returns and leaves the form open so the user can
        // correct the input.
        StopTimer();
        if (!SaveSettings())
        {
            return;
        }
        if (!this.GetContext().CheckApplicationState(false, false))
        {
            return;
        }
        string message = string.Empty;
        if (this.GetContext().GetInstallMode() == 2)
        {
            // SetupHelper.Run is only called when the service is not already registered.
            if (!this.GetContext().IsServiceRegistered() && !SetupHelper.Run(StringTable.Get(1574927397) + this.GetContext().GetProgramName(), this.GetContext().GetSettings().GetRegistrationArguments(), out message))
            {
                MessageBox.Show(message, StringTable.Get(1574920900), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
        }
        SettingsApplier applier = new SettingsApplier(this.GetContext());
        if (!applier.Apply())
        {
            return;
        }
        this.GetContext().WriteHistory(StringTable.Get(1574917036));
        CloseForm();
    }

    private void cancelToolStripButton_Click(object sender, EventArgs e)
    {
        Cancel();
    }

    private void Cancel()
    {
        StopTimer();
        CloseForm();
    }

    /// <summary>
    /// 設定を読み込む
    /// </summary>
    private bool LoadSettings()
    {
        bool result = false;
        // The default option's label is built before the INI section is read, so it appears even
        // when Read fails.
        this.defaultRadioButton.Text = string.Format(StringTable.Get(1574916873), IniSection.DefaultName(), IniSection.NameSuffix());
        IniSection section = new IniSection(this.GetContext(), this.GetContext().GetSettings().GetIniPath());
        if (!section.Read())
        {
            return result;
        }
        this.folderTextBox.Text = section.GetValue();
        switch (section.GetValueKind())
        {
            case SourceKind.Default:
                this.defaultRadioButton.Checked = true;
                break;
            case SourceKind.Alternate:
                this.alternateRadioButton.Checked = true;
                break;
            case SourceKind.Custom:
                this.customRadioButton.Checked = true;
                break;
        }
        this.customTextBox.Text = section.GetDetail();
        // Called explicitly so the text box matches the loaded choice even if setting Checked
        // raised no CheckedChanged.
        UpdateCustomTextEnabled();
        result = true;
        return result;
    }

    /// <summary>
    /// 設定を保存する
    /// </summary>
    private bool SaveSettings()
    {
        bool result = false;
        // An empty folder is rejected, and so is a folder that lacks the context's data file. The
        // file path is the folder after EnsureTrailingSeparator with the data file name appended.
        if (string.IsNullOrEmpty(this.folderTextBox.Text))
        {
            this.GetContext().ShowError(StringTable.Get(1574916808));
            return result;
        }
        string dataFile = TextUtilities.PathText.EnsureTrailingSeparator(this.folderTextBox.Text) + this.GetContext().GetDataFileName();
        if (!File.Exists(dataFile))
        {
            this.GetContext().ShowError(string.Format(StringTable.Get(1574916683), dataFile));
            return result;
        }
        IniSection section = new IniSection(this.GetContext(), this.GetContext().GetSettings().GetIniPath());
        // The separator-normalized folder text is saved, not the raw text box value.
        section.SetValue(TextUtilities.PathText.EnsureTrailingSeparator(this.folderTextBox.Text));
        if (this.defaultRadioButton.Checked)
        {
            section.SetValueKind(SourceKind.Default);
        }
        else if (this.alternateRadioButton.Checked)
        {
            section.SetValueKind(SourceKind.Alternate);
        }
        else
        {
            section.SetValueKind(SourceKind.Custom);
        }
        // The custom text is saved whatever option is chosen.
        section.SetDetail(this.customTextBox.Text);
        if (!section.Write())
        {
            return result;
        }
        result = true;
        return result;
    }

    private void startTimer_Tick(object sender, EventArgs e)
    {
        // Disabling first makes the tick run only once, about 2000 ms after InitializeSetup.
        // DoEvents lets the window repaint before the long installation starts.
        this.startTimer.Enabled = false;
        ActivateWindow();
        Application.DoEvents();
        if (!this.GetContext().GetSettings().IsSettingsMode())
        {
            RunInstallation();
            CloseForm();
        }
    }

    private void StopTimer()
    {
        this.startTimer.Enabled = false;
    }

    /// <summary>
    /// インストールを実行する
    /// </summary>
    private void RunInstallation()
    {
        // Sequence: setup command, state check, then the install-mode branches, then the patch
        // install. A mode other than 1 or 2 skips straight to PatchInstaller after the state
        // check. The caller closes the form whatever this method returns.
        string message = string.Empty;
        if (!SetupHelper.Run(this.GetContext().GetSetupCommand(), this.GetContext().GetSettings().GetSetupArguments(), out message))
        {
            // A failed setup command only shows a warning, and installation continues to the state
            // check.
            this.GetContext().ShowMessage(message, StringTable.Get(1574916510), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        if (!this.GetContext().CheckApplicationState(false, true))
        {
            return;
        }
        if (this.GetContext().GetInstallMode() == 2 && !SetupHelper.Run(this.GetContext().GetServiceCommand(), this.GetContext().GetServiceArguments(), out message))
        {
            MessageBox.Show(message, StringTable.Get(1574920900), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }
        // Mode 1 always ends here with an error, so the patch install is never reached.
        if (this.GetContext().GetInstallMode() == 1)
        {
            this.GetContext().ShowError(StringTable.Get(1574916457));
            return;
        }
        // In mode 2 the program is run with a path under the common application data folder. A
        // false result stops the installation before the patch step.
        if (this.GetContext().GetInstallMode() == 2 && !SetupHelper.Run(this.GetContext().GetProgramName(), TextUtilities.PathText.EnsureTrailingSeparator(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)) + StringTable.Get(1574916230), 50))
        {
            return;
        }
        PatchInstaller installer = new PatchInstaller(this.GetContext());
        installer.Install();
    }

    private void browseButton_Click(object sender, EventArgs e)
    {
        BrowseFolder();
    }

    /// <summary>
    /// フォルダを選択する
    /// </summary>
    private void BrowseFolder()
    {
        StopTimer();
        // The text box changes only when the dialog returns OK, and the dialog is disposed either
        // way.
        FolderBrowserDialog dialog = new FolderBrowserDialog();
        dialog.Description = StringTable.Get(1574916223);
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            this.folderTextBox.Text = dialog.SelectedPath;
        }
        dialog.Dispose();
    }

    private void checkToolStripButton_Click(object sender, EventArgs e)
    {
        CheckDataFolder();
    }

    private void CheckDataFolder()
    {
        StopTimer();
        // The checker gets the folder text as typed, which may not be saved yet.
        DataFolderChecker checker = new DataFolderChecker(this.GetContext(), this.folderTextBox.Text);
        checker.Check();
    }

    private void helpToolStripButton_Click(object sender, EventArgs e)
    {
        ShowHelp();
    }

    private void ShowHelp()
    {
        StopTimer();
        Help.ShowHelp(this, this.GetContext().GetHelpFile(), StringTable.Get(1574916120));
    }

    /// <summary>
    /// All three radio handlers call the same update, so whichever radio changes, the text box
    /// follows customRadioButton.
    /// </summary>
    private void defaultRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        UpdateCustomTextEnabled();
    }

    private void alternateRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        UpdateCustomTextEnabled();
    }

    private void customRadioButton_CheckedChanged(object sender, EventArgs e)
    {
        UpdateCustomTextEnabled();
    }

    private void environmentToolStripButton_Click(object sender, EventArgs e)
    {
        CheckEnvironment();
    }

    private void CheckEnvironment()
    {
        // Unlike the other calls, this one does not stop the timer.
        this.GetContext().CheckApplicationState(true, true);
    }
    #endregion

    /// <summary>
    /// Disposing components also disposes the timer, which was created in that container.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls. The timer interval is 2000 ms. The tab headers get a height of one
    /// pixel and SetSelectionEnabled(false) is called, so pages are changed by ShowStartPage, not
    /// by the user.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(SetupForm));
        this.startTimer = new Timer(this.components);
        this.tabControl = new GuardedTabControl();
        this.settingsTabPage = new TabPage();
        this.folderGroupBox = new GroupBox();
        this.folderNoteLabel = new Label();
        this.browseButton = new Button();
        this.folderLabel = new Label();
        this.folderTextBox = new TextBox();
        this.sourceGroupBox = new GroupBox();
        this.sourceNoteLabel = new Label();
        this.customTextBox = new TextBox();
        this.customRadioButton = new RadioButton();
        this.alternateRadioButton = new RadioButton();
        this.defaultRadioButton = new RadioButton();
        this.toolStrip = new ToolStrip();
        this.okToolStripButton = new ToolStripButton();
        this.cancelToolStripButton = new ToolStripButton();
        this.helpToolStripButton = new ToolStripButton();
        this.checkToolStripButton = new ToolStripButton();
        this.progressTabPage = new TabPage();
        this.subtitleLabel = new HeaderLabel();
        this.titleLabel = new HeaderLabel();
        this.bannerPictureBox = new PictureBox();
        this.environmentToolStripButton = new ToolStripButton();
        this.tabControl.SuspendLayout();
        this.settingsTabPage.SuspendLayout();
        this.folderGroupBox.SuspendLayout();
        this.sourceGroupBox.SuspendLayout();
        this.toolStrip.SuspendLayout();
        this.progressTabPage.SuspendLayout();
        ((ISupportInitialize)this.bannerPictureBox).BeginInit();
        this.SuspendLayout();
        //
        // startTimer
        //
        this.startTimer.Interval = 2000;
        this.startTimer.Tick += new EventHandler(this.startTimer_Tick);
        //
        // tabControl
        //
        this.tabControl.Controls.Add(this.settingsTabPage);
        this.tabControl.Controls.Add(this.progressTabPage);
        this.tabControl.Dock = DockStyle.Fill;
        this.tabControl.ItemSize = new Size(59, 1);
        this.tabControl.Location = new Point(0, 0);
        this.tabControl.Name = StringTable.Get(1574920169);
        this.tabControl.SetSelectedIndex(0);
        this.tabControl.SetSelectionEnabled(false);
        this.tabControl.Size = new Size(435, 296);
        this.tabControl.TabIndex = 0;
        //
        // settingsTabPage
        //
        this.settingsTabPage.BackColor = SystemColors.Control;
        this.settingsTabPage.Controls.Add(this.folderGroupBox);
        this.settingsTabPage.Controls.Add(this.sourceGroupBox);
        this.settingsTabPage.Controls.Add(this.toolStrip);
        this.settingsTabPage.Location = new Point(4, 5);
        this.settingsTabPage.Name = StringTable.Get(1574920187);
        this.settingsTabPage.Padding = new Padding(3);
        this.settingsTabPage.Size = new Size(427, 287);
        this.settingsTabPage.TabIndex = 0;
        this.settingsTabPage.Text = StringTable.Get(1574920187);
        //
        // folderGroupBox
        //
        this.folderGroupBox.Controls.Add(this.folderNoteLabel);
        this.folderGroupBox.Controls.Add(this.browseButton);
        this.folderGroupBox.Controls.Add(this.folderLabel);
        this.folderGroupBox.Controls.Add(this.folderTextBox);
        this.folderGroupBox.Location = new Point(11, 32);
        this.folderGroupBox.Name = StringTable.Get(1574920136);
        this.folderGroupBox.Size = new Size(412, 108);
        this.folderGroupBox.TabIndex = 9;
        this.folderGroupBox.TabStop = false;
        this.folderGroupBox.Text = StringTable.Get(1574920096);
        //
        // folderNoteLabel
        //
        this.folderNoteLabel.Location = new Point(8, 62);
        this.folderNoteLabel.Name = StringTable.Get(1574925184);
        this.folderNoteLabel.Size = new Size(392, 41);
        this.folderNoteLabel.TabIndex = 10;
        this.folderNoteLabel.Text = StringTable.Get(1574920083);
        //
        // browseButton
        //
        this.browseButton.Location = new Point(343, 30);
        this.browseButton.Name = StringTable.Get(1574919766);
        this.browseButton.Size = new Size(64, 23);
        this.browseButton.TabIndex = 9;
        this.browseButton.Text = StringTable.Get(1574919728);
        this.browseButton.UseVisualStyleBackColor = true;
        this.browseButton.Click += new EventHandler(this.browseButton_Click);
        //
        // folderLabel
        //
        this.folderLabel.AutoSize = true;
        this.folderLabel.Location = new Point(8, 16);
        this.folderLabel.Name = StringTable.Get(1574922645);
        this.folderLabel.Size = new Size(263, 13);
        this.folderLabel.TabIndex = 8;
        this.folderLabel.Text = StringTable.Get(1574919680);
        //
        // folderTextBox
        //
        this.folderTextBox.Location = new Point(8, 32);
        this.folderTextBox.Name = StringTable.Get(1574919601);
        this.folderTextBox.Size = new Size(336, 20);
        this.folderTextBox.TabIndex = 7;
        //
        // sourceGroupBox
        //
        this.sourceGroupBox.Controls.Add(this.sourceNoteLabel);
        this.sourceGroupBox.Controls.Add(this.customTextBox);
        this.sourceGroupBox.Controls.Add(this.customRadioButton);
        this.sourceGroupBox.Controls.Add(this.alternateRadioButton);
        this.sourceGroupBox.Controls.Add(this.defaultRadioButton);
        this.sourceGroupBox.Location = new Point(11, 146);
        this.sourceGroupBox.Name = StringTable.Get(1574919560);
        this.sourceGroupBox.Size = new Size(412, 131);
        this.sourceGroupBox.TabIndex = 8;
        this.sourceGroupBox.TabStop = false;
        this.sourceGroupBox.Text = StringTable.Get(1574919524);
        //
        // sourceNoteLabel
        //
        this.sourceNoteLabel.Location = new Point(8, 86);
        this.sourceNoteLabel.Name = StringTable.Get(1574925037);
        this.sourceNoteLabel.Size = new Size(396, 41);
        this.sourceNoteLabel.TabIndex = 8;
        this.sourceNoteLabel.Text = StringTable.Get(1574919471);
        //
        // customTextBox
        //
        this.customTextBox.Location = new Point(59, 56);
        this.customTextBox.Name = StringTable.Get(1574919150);
        this.customTextBox.Size = new Size(346, 20);
        this.customTextBox.TabIndex = 3;
        //
        // customRadioButton
        //
        this.customRadioButton.AutoSize = true;
        this.customRadioButton.Location = new Point(8, 56);
        this.customRadioButton.Name = StringTable.Get(1574919119);
        this.customRadioButton.Size = new Size(47, 17);
        this.customRadioButton.TabIndex = 2;
        this.customRadioButton.TabStop = true;
        this.customRadioButton.Text = StringTable.Get(1574919083);
        this.customRadioButton.UseVisualStyleBackColor = true;
        this.customRadioButton.CheckedChanged += new EventHandler(this.customRadioButton_CheckedChanged);
        //
        // alternateRadioButton
        //
        this.alternateRadioButton.AutoSize = true;
        this.alternateRadioButton.Location = new Point(8, 36);
        this.alternateRadioButton.Name = StringTable.Get(1574919092);
        this.alternateRadioButton.Size = new Size(89, 17);
        this.alternateRadioButton.TabIndex = 1;
        this.alternateRadioButton.TabStop = true;
        this.alternateRadioButton.Text = StringTable.Get(1574919067);
        this.alternateRadioButton.UseVisualStyleBackColor = true;
        this.alternateRadioButton.CheckedChanged += new EventHandler(this.alternateRadioButton_CheckedChanged);
        //
        // defaultRadioButton
        //
        this.defaultRadioButton.AutoSize = true;
        this.defaultRadioButton.Location = new Point(8, 16);
        this.defaultRadioButton.Name = StringTable.Get(1574919032);
        this.defaultRadioButton.Size = new Size(31, 17);
        this.defaultRadioButton.TabIndex = 0;
        this.defaultRadioButton.TabStop = true;
        this.defaultRadioButton.Text = StringTable.Get(1574918998);
        this.defaultRadioButton.UseVisualStyleBackColor = true;
        this.defaultRadioButton.CheckedChanged += new EventHandler(this.defaultRadioButton_CheckedChanged);
        //
        // toolStrip
        //
        this.toolStrip.Items.AddRange(new ToolStripItem[] {
            this.okToolStripButton,
            this.cancelToolStripButton,
            this.helpToolStripButton,
            this.environmentToolStripButton,
            this.checkToolStripButton});
        this.toolStrip.Location = new Point(3, 3);
        this.toolStrip.Name = StringTable.Get(1574925478);
        this.toolStrip.Size = new Size(421, 25);
        this.toolStrip.TabIndex = 1;
        this.toolStrip.Text = StringTable.Get(1574925491);
        //
        // okToolStripButton
        //
        this.okToolStripButton.Image = (Image)resources.GetObject(StringTable.Get(1574919007));
        this.okToolStripButton.ImageTransparentColor = Color.Magenta;
        this.okToolStripButton.Name = StringTable.Get(1574918957);
        this.okToolStripButton.Size = new Size(43, 22);
        this.okToolStripButton.Text = StringTable.Get(1574922806);
        this.okToolStripButton.Click += new EventHandler(this.okToolStripButton_Click);
        //
        // cancelToolStripButton
        //
        this.cancelToolStripButton.Image = (Image)resources.GetObject(StringTable.Get(1574918969));
        this.cancelToolStripButton.ImageTransparentColor = Color.Magenta;
        this.cancelToolStripButton.Name = StringTable.Get(1574918931);
        this.cancelToolStripButton.Size = new Size(51, 22);
        this.cancelToolStripButton.Text = StringTable.Get(1574918883);
        this.cancelToolStripButton.Click += new EventHandler(this.cancelToolStripButton_Click);
        //
        // helpToolStripButton
        //
        this.helpToolStripButton.Image = (Image)resources.GetObject(StringTable.Get(1574918898));
        this.helpToolStripButton.ImageTransparentColor = Color.Magenta;
        this.helpToolStripButton.Name = StringTable.Get(1574918854);
        this.helpToolStripButton.Size = new Size(81, 22);
        this.helpToolStripButton.Text = StringTable.Get(1574918864);
        this.helpToolStripButton.Click += new EventHandler(this.helpToolStripButton_Click);
        //
        // checkToolStripButton
        //
        this.checkToolStripButton.Image = (Image)resources.GetObject(StringTable.Get(1574918827));
        this.checkToolStripButton.ImageTransparentColor = Color.Magenta;
        this.checkToolStripButton.Name = StringTable.Get(1574918844);
        this.checkToolStripButton.Size = new Size(101, 22);
        this.checkToolStripButton.Text = StringTable.Get(1574924921);
        this.checkToolStripButton.Click += new EventHandler(this.checkToolStripButton_Click);
        //
        // progressTabPage
        //
        this.progressTabPage.BackColor = Color.White;
        this.progressTabPage.Controls.Add(this.subtitleLabel);
        this.progressTabPage.Controls.Add(this.titleLabel);
        this.progressTabPage.Controls.Add(this.bannerPictureBox);
        this.progressTabPage.Location = new Point(4, 5);
        this.progressTabPage.Name = StringTable.Get(1574918799);
        this.progressTabPage.Padding = new Padding(3);
        this.progressTabPage.Size = new Size(427, 287);
        this.progressTabPage.TabIndex = 1;
        this.progressTabPage.Text = StringTable.Get(1574918799);
        //
        // subtitleLabel
        //
        this.subtitleLabel.AutoSize = true;
        this.subtitleLabel.Location = new Point(16, 72);
        this.subtitleLabel.Name = StringTable.Get(1574918815);
        this.subtitleLabel.Size = new Size(22, 13);
        this.subtitleLabel.TabIndex = 6;
        this.subtitleLabel.Text = StringTable.Get(1574925218);
        //
        // titleLabel
        //
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new Font(StringTable.Get(1574918768), 11.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)238);
        this.titleLabel.ForeColor = Color.FromArgb(147, 137, 171);
        this.titleLabel.Location = new Point(16, 32);
        this.titleLabel.Name = StringTable.Get(1574918780);
        this.titleLabel.Size = new Size(32, 18);
        this.titleLabel.TabIndex = 5;
        this.titleLabel.Text = StringTable.Get(1574925218);
        //
        // bannerPictureBox
        //
        this.bannerPictureBox.Image = (Image)resources.GetObject(StringTable.Get(1574923926));
        this.bannerPictureBox.Location = new Point(0, 104);
        this.bannerPictureBox.Name = StringTable.Get(1574923886);
        this.bannerPictureBox.Size = new Size(435, 44);
        this.bannerPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
        this.bannerPictureBox.TabIndex = 3;
        this.bannerPictureBox.TabStop = false;
        //
        // environmentToolStripButton
        //
        this.environmentToolStripButton.Image = (Image)resources.GetObject(StringTable.Get(1574925435));
        this.environmentToolStripButton.ImageTransparentColor = Color.Magenta;
        this.environmentToolStripButton.Name = StringTable.Get(1574925396);
        this.environmentToolStripButton.Size = new Size(102, 22);
        this.environmentToolStripButton.Text = StringTable.Get(1574925359);
        this.environmentToolStripButton.Click += new EventHandler(this.environmentToolStripButton_Click);
        //
        // SetupForm
        //
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(435, 296);
        this.Controls.Add(this.tabControl);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.Icon = (Icon)resources.GetObject(StringTable.Get(1574924952));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.Get(1574918742);
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringTable.Get(1574925218);
        this.FormClosed += new FormClosedEventHandler(this.SetupForm_FormClosed);
        this.Load += new EventHandler(this.SetupForm_Load);
        this.tabControl.ResumeLayout(false);
        this.settingsTabPage.ResumeLayout(false);
        this.settingsTabPage.PerformLayout();
        this.folderGroupBox.ResumeLayout(false);
        this.folderGroupBox.PerformLayout();
        this.sourceGroupBox.ResumeLayout(false);
        this.sourceGroupBox.PerformLayout();
        this.toolStrip.ResumeLayout(false);
        this.toolStrip.PerformLayout();
        this.progressTabPage.ResumeLayout(false);
        this.progressTabPage.PerformLayout();
        ((ISupportInitialize)this.bannerPictureBox).EndInit();
        this.ResumeLayout(false);
    }
}
