/*
 * Shows a small tool window with fixed product labels, the application version and a block of
 * system details, and fades it in once shown. The constructor builds the details synchronously by
 * running external commands, so construction waits for them. The form starts fully transparent;
 * the Shown event starts a timer that raises the opacity step by step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public sealed class SplashForm : FormBase
{
    private System.ComponentModel.IContainer components;
    private Panel mainContainer;
    private AutoHeightLabel lblProductName;
    private AutoHeightLabel lblProductTitle;
    private AutoHeightLabel lblProductVersion;
    private AutoHeightLabel lblSoftwareInfo;
    private FlowLayoutPanel labelPanel;

    public SplashForm()
    {
        InitializeComponent();
        // Starts invisible so the fade-in started from the Shown handler has something to raise.
        Opacity = 0;
        DoubleBuffered = true;

        lblSoftwareInfo.Text = GetSoftwareInfo();
        // The version goes on its own label, below the name and the title.
        lblProductVersion.Text = "v" + Application.ProductVersion;
    }

    private void SplashForm_Shown(object sender, EventArgs e)
    {
        FadeIn();
    }

    private void FadeIn()
    {
        // Each tick adds 0.05, so 20 ticks reach full opacity; 5 is the requested tick interval in
        // milliseconds.
        var timer = new System.Windows.Forms.Timer
        {
            Interval = 5
        };

        timer.Tick += (s, e) =>
        {
            if (Opacity < 1) Opacity += 0.05;
            // Snapping to exactly 1 absorbs rounding from the repeated additions, and stopping
            // then disposing the timer ends the ticks once the fade is done.
            if (Opacity >= 1)
            {
                timer.Stop();
                Opacity = 1;
                timer.Dispose();
            }
        };

        timer.Start();
    }
    private string GetSoftwareInfo()
    {
        string software = FrameworkDetector.RunCommand(ResourceStrings.K(1220996415), 1000);

        // Keeps the second non-empty piece split on "ProductName", cut at the first '[', e.g. "A
        // ProductName B [x" gives " B ".
        if (software.Contains("ProductName"))
        {
            software = software.Split("ProductName", StringSplitOptions.RemoveEmptyEntries)[1];
            software = software.Split('[')[0];
            software = ResourceStrings.K(1220996473) + software + Environment.NewLine;
        }
        else
        {
            // Falls back to a second command when the first output has no "ProductName", and
            // labels its raw output instead.
            software = FrameworkDetector.RunCommand(ResourceStrings.K(1220996534), 1000);
            software = $"{ResourceStrings.K(1220996495)}{software}";
        }



        // Lines go in order: a heading, the OS name, the version with OS architecture, the process
        // architecture, the software line, a blank line and a closing string.
        string info = ResourceStrings.K(1220996576) + Environment.NewLine;
        info += ResourceStrings.K(1220996549) + WindowsVersionInfo.GetOsFullName() + ResourceStrings.K(1220996562) + Environment.NewLine;

        info += $"{ResourceStrings.K(1220996570)}{WindowsVersionInfo.GetRealVersion()}{ResourceStrings.K(1220993668)}{FrameworkDetector.GetOsArchitecture()}{Environment.NewLine}";
        info += ResourceStrings.K(1220989491) + FrameworkDetector.GetProcessArchitecture() + Environment.NewLine;

        info += software;
        info += Environment.NewLine;
        info += ResourceStrings.K(1220989448);


        return info;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
        this.mainContainer = new Panel();
        this.labelPanel = new FlowLayoutPanel();
        this.lblProductName = new AutoHeightLabel();
        this.lblProductTitle = new AutoHeightLabel();
        this.lblProductVersion = new AutoHeightLabel();
        this.lblSoftwareInfo = new AutoHeightLabel();
        this.mainContainer.SuspendLayout();
        this.labelPanel.SuspendLayout();
        this.SuspendLayout();
        //
        // mainContainer
        //
        this.mainContainer.Controls.Add(this.labelPanel);
        this.mainContainer.Dock = DockStyle.Fill;
        this.mainContainer.Location = new Point(0, 0);
        this.mainContainer.Name = "mainContainer";
        this.mainContainer.Padding = new Padding(3);
        this.mainContainer.Size = new Size(436, 260);
        this.mainContainer.TabIndex = 2;
        //
        // labelPanel
        //
        this.labelPanel.Controls.Add(this.lblProductName);
        this.labelPanel.Controls.Add(this.lblProductTitle);
        this.labelPanel.Controls.Add(this.lblProductVersion);
        this.labelPanel.Controls.Add(this.lblSoftwareInfo);
        this.labelPanel.Dock = DockStyle.Fill;
        this.labelPanel.Location = new Point(3, 3);
        this.labelPanel.Name = "labelPanel";
        this.labelPanel.Size = new Size(430, 254);
        this.labelPanel.TabIndex = 11;
        //
        // lblProductName
        //
        this.lblProductName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblProductName.BackColor = Color.Transparent;
        this.lblProductName.Font = new Font("Segoe UI", 18F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.lblProductName.ForeColor = Color.FromArgb(220, 220, 220);
        this.lblProductName.Location = new Point(3, 0);
        this.lblProductName.Name = "lblProductName";
        this.lblProductName.Size = new Size(427, 37);
        this.lblProductName.TabIndex = 3;
        this.lblProductName.Text = "PMLite";
        this.lblProductName.TextAlign = ContentAlignment.MiddleCenter;
        //
        // lblProductTitle
        //
        this.lblProductTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblProductTitle.BackColor = Color.Transparent;
        this.lblProductTitle.Font = new Font("Segoe UI Semibold", 15F, FontStyle.Regular, GraphicsUnit.Point, 134);
        this.lblProductTitle.ForeColor = Color.FromArgb(220, 220, 220);
        this.lblProductTitle.Location = new Point(3, 37);
        this.lblProductTitle.Name = "lblProductTitle";
        this.lblProductTitle.Size = new Size(427, 26);
        this.lblProductTitle.TabIndex = 4;
        this.lblProductTitle.Text = "Portable. Modern. Lite.";
        this.lblProductTitle.TextAlign = ContentAlignment.MiddleCenter;
        //
        // lblProductVersion
        //
        this.lblProductVersion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblProductVersion.BackColor = Color.Transparent;
        this.lblProductVersion.Font = new Font("Segoe UI", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.lblProductVersion.ForeColor = Color.FromArgb(220, 220, 220);
        this.lblProductVersion.Location = new Point(3, 63);
        this.lblProductVersion.Name = "lblProductVersion";
        this.lblProductVersion.Size = new Size(427, 28);
        this.lblProductVersion.TabIndex = 5;
        this.lblProductVersion.Text = " - ";
        this.lblProductVersion.TextAlign = ContentAlignment.MiddleCenter;
        //
        // lblSoftwareInfo
        //
        this.lblSoftwareInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblSoftwareInfo.BackColor = Color.Transparent;
        this.lblSoftwareInfo.BorderStyle = BorderStyle.FixedSingle;
        this.lblSoftwareInfo.Font = new Font("Segoe UI", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
        this.lblSoftwareInfo.ForeColor = Color.FromArgb(220, 220, 220);
        this.lblSoftwareInfo.Location = new Point(3, 91);
        this.lblSoftwareInfo.Name = "lblSoftwareInfo";
        this.lblSoftwareInfo.Size = new Size(424, 163);
        this.lblSoftwareInfo.TabIndex = 6;
        this.lblSoftwareInfo.Text = " - ";
        //
        // AppInfo
        //
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.AutoValidate = AutoValidate.Disable;
        this.ClientSize = new Size(436, 260);
        this.Controls.Add(this.mainContainer);
        this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "AppInfo";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "AppInfo";
        this.Shown += new EventHandler(this.SplashForm_Shown);
        this.mainContainer.ResumeLayout(false);
        this.labelPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
