using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using System.Threading.Tasks;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.UserSkins;

namespace ZallaFen
{
    /// <summary>
    /// Modal wait window kept as a single static instance. It runs its own message loop on a
    /// background STA thread, and callers drive it from other threads only by setting fields that
    /// the timer copies onto the controls.
    /// </summary>
    public class WaitForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Null means no window is open. It is set on the wait thread and read by the calling
        /// thread without any lock.
        /// </summary>
        private static WaitForm ms_frmWait = null;
        
        private static Thread ms_oThread = null;
        private static String ms_LookAndFeel = "";
        private String mStatusText = "";
        private String mFormCaption = "Bitte warten ...";
        private float mStatusFontHeight = 12;
        private IntPtr mOwner = IntPtr.Zero;
        
        /// <summary>
        /// Also used as the polling delay while ShowFormInThread waits for the handle to be
        /// created.
        /// </summary>
        private const int TIMER_INTERVAL = 50; //Update the Marque every 50 milliseconds
        private bool mbCloseForm = false;
        private bool mbTopMost = false;
        private Action<string> mAction;
        private string msSql = "";

        /// <summary>
        /// Used only by ShowForm. The timer starts when the window loads (a timer started before
        /// the thread has a window is never run under Mono) and, every tick, applies the pending
        /// values set by the static setters.
        /// </summary>
        private WaitForm()
        {
            InitializeComponent();
            UpdateTimer.Interval = TIMER_INTERVAL;
        }

        private float StatusTextFontHeight
        {
            set {
                mStatusFontHeight = value;
                Font font = this.GetFont(mStatusFontHeight);
                // *** assign the font to the label and 
                this.lblStatusText.Font = font;           
              }
        }

        private String StatusText
        {
            set {
                mStatusText = value;
                this.lblStatusText.Text = mStatusText;
                this.lblStatusText.Refresh();  // just to ensure timing of repaint                
            }
        }

        private String FormCaption
        {
            set {
                mFormCaption = value;
                this.Text = mFormCaption;
                this.Refresh();     // just to ensure timing of repaint                
            }
        }

        /// <summary>
        /// Keeps the label's family and style and changes only the size. A new Font is created on
        /// every call.
        /// </summary>
        private Font GetFont(float fFontHeight)
        {
            Font font = this.lblStatusText.Font;
            return new Font(font.FontFamily, fFontHeight,
                         font.Style);
        }

        private void frmWait_Load(object sender, EventArgs e)
        {
            UpdateTimer.Start();
            InitValues();
        }

        private void frmWait_Shown(object sender, EventArgs e)
        {

            System.Windows.Forms.Application.DoEvents();

        }

        #region STATIC PUBLIC METHODS

        #region STATIC PRIVATE METHODS

        /// <summary>
        /// Runs on every timer tick as well as on Load. It reapplies the typeface, skin, caption
        /// and status from the fields, so changes made from other threads become visible within
        /// about 50 ms.
        /// </summary>
        private void InitValues()
        {
            this.lblStatusText.Font = FontHelper.GetFontFromFont(this.lblStatusText.Font, GlobalSettings.WinFormsDefaultFontName);
            AssignLookAndFeel(this, ms_LookAndFeel);

            // Font.Size is in points, as mStatusFontHeight is, so a new font is built only when the
            // size was changed.
            if (this.lblStatusText.Font.Size != mStatusFontHeight)
            {
                Font font = this.GetFont(mStatusFontHeight);
                // *** assign the font to the label and 
                this.lblStatusText.Font = font;
            }

            this.lblStatusText.Text = mStatusText;
            this.lblStatusText.Refresh();  // just to ensure timing of repaint                
            this.Text = mFormCaption;

            this.Refresh();    // just to ensure timing of repaint   
            // Pumps messages so that the repaint happens before the next tick.
            Application.DoEvents(); 
        }

        private static void AssignLookAndFeel(DevExpress.XtraEditors.XtraForm frmX , String lookAndFeel)
        {
            if (!string.IsNullOrEmpty(lookAndFeel))
            {
                if (lookAndFeel != frmX.LookAndFeel.ActiveSkinName)
                {
                    // "Office 2003" is not a skin name and needs the separate Office2003 style
                    // instead of SkinName.
                    if (lookAndFeel != "Office 2003")
                    {
                        frmX.LookAndFeel.UseDefaultLookAndFeel = false;
                        frmX.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
                        frmX.LookAndFeel.SkinName = lookAndFeel;
                    }
                    else
                    {
                        frmX.LookAndFeel.SetOffice2003Style();
                        frmX.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
                    }
                }
            }
        }

        /// <summary>
        /// Body of the wait thread. Skins must be registered before the form is created.
        /// Application.Run blocks until the form closes. Any exception ends the thread and leaves
        /// no window behind, so GetWaitForm returns null.
        /// </summary>
        private static void ShowForm()
        {
            try
            {
                SkinManager.EnableFormSkins();
                DevExpress.UserSkins.OfficeSkins.Register();
                DevExpress.UserSkins.BonusSkins.Register();
                SkinManager.Default.RegisterAssembly(typeof(SDWinSkins).Assembly);
                ms_frmWait = new WaitForm();
                if (ms_frmWait != null)
                {
                    AssignLookAndFeel(ms_frmWait, ms_LookAndFeel);
                    System.Windows.Forms.Application.Run(ms_frmWait);
                }
                
            }
            catch (Exception)
            {
                ms_frmWait = null;
            }
            
        }

        /// <summary>
        /// Returns without doing anything if a window already exists. Otherwise it blocks the
        /// caller until the handle exists, so the setters called next find a live instance. If
        /// ShowForm fails before the handle is created, the wait ends with the wait thread.
        /// </summary>
        private static void ShowFormInThread()
        {
            try
            {
                if (ms_frmWait != null)
                    return;
                ms_oThread = new Thread(new ThreadStart(ShowForm));
                ms_oThread.IsBackground = true;
                ms_oThread.SetApartmentState(ApartmentState.STA);
                ms_oThread.Start();
                // ms_frmWait is assigned before the handle exists, so checking for null alone
                // would return too early.
                while ((ms_frmWait == null || !ms_frmWait.IsHandleCreated) && ms_oThread.IsAlive)
                    Thread.Sleep(TIMER_INTERVAL);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws the title bar with the global default typeface instead of the skin font.
        /// </summary>
        protected override FormPainter CreateFormBorderPainter()
        {
            return new XtraFormPainter(this, this.LookAndFeel, GlobalSettings.WinFormsDefaultFontName);
        }

        /// <summary>
        /// The setters called after ShowFormInThread only store values. The timer applies them on
        /// the next tick.
        /// </summary>
        public static void ShowWaitForm(IntPtr owner)
        {
            ShowFormInThread();
            SetLookAndFeel(UserLookAndFeel.Default.SkinName);
            SetOwner(owner); 
        }

        public static void ShowWaitForm(String skinName , IntPtr owner)
        {
            ShowFormInThread();
            SetLookAndFeel(skinName);
            SetOwner(owner); 
        }

        public static void ShowWaitForm(String caption, String statusText)
        {
                ShowFormInThread();
                SetLookAndFeel(UserLookAndFeel.Default.SkinName);
                SetStatus(statusText);
                SetCaption(caption);
        }

        public static void ShowWaitForm(String skinName ,String caption, String statusText)
        {
            ShowFormInThread();
            SetLookAndFeel(skinName);
            SetStatus(statusText);
            SetCaption(caption);
        }

        public static void ShowWaitForm(String skinName, String caption, String statusText, IntPtr owner)
        {
            ShowFormInThread();
            SetLookAndFeel(skinName);
            SetStatus(statusText);
            SetCaption(caption);
            SetOwner(owner); 
        }

        /// <summary>
        /// Raises a flag; the window closes itself on its next tick on its own thread. The caller
        /// waits until that thread has ended, so a new window never starts while the old one is
        /// still closing (two window threads at once can hang the window system under Mono).
        /// </summary>
        public static void CloseForm()
        {
            if (ms_frmWait == null)
                return;
            
            ms_frmWait.mbCloseForm = true;
            try
            {
                // Should no tick come (Mono may run no timer on that thread), the window is woken
                // to close.
                while (!ms_oThread.Join(TIMER_INTERVAL * 4) && ms_frmWait.IsHandleCreated)
                    ms_frmWait.BeginInvoke(new MethodInvoker(ms_frmWait.Close));
                ms_oThread = null;
                ms_frmWait = null;
            }
            catch
            {
            }
        }

        public static void SetStatus(String newStatus)
        {
            if (ms_frmWait == null)
                return;

            ms_frmWait.mStatusText = newStatus;
        }

        public static void SetOwner(IntPtr newOwner)
        {
            if (ms_frmWait == null)
                return ;
            ms_frmWait.mOwner = newOwner;
        }

        public static void SetCaption(String caption)
        {
            if (ms_frmWait == null)
                return;
            ms_frmWait.mFormCaption = caption;
        }

        /// <summary>
        /// This is static, so it also changes the skin used by any later window. It is ignored if
        /// no window is open.
        /// </summary>
        public static void SetLookAndFeel(String skinName)
        {
            if (ms_frmWait == null)
                return;
            ms_LookAndFeel = skinName;
        }

        public static void SetStatusFontHeight(float height)
        {
            if (ms_frmWait == null)
                return;

            ms_frmWait.mStatusFontHeight = height;           
        }

        public static WaitForm GetWaitForm() {
            return ms_frmWait;
        }

        /// <summary>
        /// Closing must happen here, on the form's own thread, because CloseForm runs on the
        /// caller's thread. TopMost is cleared first so the window drops out of the top-most
        /// z-order before it closes. The timer keeps running, because a Close that comes while the
        /// window is still loading is lost; the next tick closes it then.
        /// </summary>
        private void UpdateTimer_Tick(object sender, EventArgs e)
        {
            if (mbCloseForm)
            {
                TopMost = false;
                Close();
            }
            else
            {
                InitValues();
            }
        }
        #endregion

     #endregion

        //************************************************************//
        //***************  new   Constructors   **********************//
        //************************************************************//
        public WaitForm(Action<string> codeToRun, string sSqlQuery, string sStatustext , string lookAndFeel)
        {
            InitializeComponent();
            if (codeToRun == null) throw new ArgumentNullException();
            mAction = codeToRun;
            msSql = sSqlQuery;
            mStatusText = sStatustext;
            // Writes the shared static field, so the skin for the static wait window changes as
            // well.
            ms_LookAndFeel = lookAndFeel;
        }

        /// <summary>
        /// The action runs on a thread-pool thread with msSql as its argument. The continuation
        /// closes the form on the UI context whether the action succeeds or throws; the dialog
        /// result tells the two apart: OK, or Abort for an exception.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (mAction != null)
            {
                Task.Factory.StartNew(() => mAction.Invoke(msSql))
                    .ContinueWith(t => { this.DialogResult = t.IsFaulted ? DialogResult.Abort : DialogResult.OK; this.Close(); },
                        TaskScheduler.FromCurrentSynchronizationContext());       
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Vom Designer generiert ...
        System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl lblStatusText;
        private DevExpress.XtraEditors.MarqueeProgressBarControl progressBar1;
        private System.Windows.Forms.Timer UpdateTimer;
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblStatusText = new DevExpress.XtraEditors.LabelControl();
            this.progressBar1 = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.UpdateTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.progressBar1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblStatusText
            // 
            this.lblStatusText.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusText.Appearance.Options.UseFont = true;
            this.lblStatusText.Location = new System.Drawing.Point(12, 7);
            this.lblStatusText.Name = "lblStatusText";
            this.lblStatusText.Size = new System.Drawing.Size(0, 19);
            this.lblStatusText.TabIndex = 37;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.EditValue = 0;
            this.progressBar1.Location = new System.Drawing.Point(0, 32);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(267, 24);
            this.progressBar1.TabIndex = 38;
            // 
            // UpdateTimer
            // 
            this.UpdateTimer.Interval = 50;
            this.UpdateTimer.Tick += new System.EventHandler(this.UpdateTimer_Tick);
            // 
            // WaitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(267, 56);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblStatusText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.LookAndFeel.SkinName = "Money Twins";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "bitte warten ...";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmWait_Load);
            this.Shown += new System.EventHandler(this.frmWait_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.progressBar1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
