/*
 * A modal settings dialog that collects a distribution server URL, working directory, executable
 * name, PIN, branch ID and serial number. Confirm checks the fields, packs them with a fixed
 * sector value into a JSON object, and stores its URL-encoded text as the key; Cancel clears that
 * key. The caller shows the form with ShowDialog and reads getKey afterwards. Double-clicking the
 * form restores the defaults.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using System.Text;
using Json;

namespace EBM2xLauncher
{
    /// <summary>
    ///シリアルナンバー入力ダイアログクラス
    /// </summary>
    public class DialogForm : System.Windows.Forms.Form
    {
        /// <summary>
        ///ダイアログボックスから入力されたデータ
        /// </summary>
        string keyvalue = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DialogForm()
        {
            //
            //フォームデザイナで必要です。
            //
            InitializeComponent();

            // With DialogResult set, clicking Cancel closes a form opened by ShowDialog with
            // that result after its Click handler runs. Confirm sets OK itself once the key is set.
            buttonNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            this.Text = "Register an authentication key.";
        }

        /// <summary>
        ///  ダイアログボックスから入力されたデータを返します。
        /// </summary>
        public string getKey()
        {
            // Holds the URL-encoded JSON only after a successful Confirm; it stays empty before
            // that and after Cancel.
            return keyvalue;
        }

        /// <summary>
        /// ダブルクリックで入力項目を既定値に戻します。
        /// </summary>
        private void DialogFormDoubleClick(object sender, EventArgs e)
        {
            // These are the same defaults InitializeComponent assigns. The serial number is left
            // as typed.
            textBoxDownLoadInfoUrl.Text = "https://etims-api.kra.go.ke/etims-api";
            textBoxTin.Text = "0000000000";
            textBoxBhfid.Text = "00";
            textBoxWorkingDirectory.Text = "C:/eTIMS-MultiPaypoint-Win/bin";
            textBoxExecFileName.Text = "EBM2x.WPF.exe";

        }

        /// <summary>
        /// はいボタン押下時処理
        /// </summary>
        private void ButtonYesClick(object sender, System.EventArgs e)
        {
            // The serial number must have at least three characters, while the other fields need
            // only be non-empty. Any early return leaves keyvalue as it was and the dialog open.
            if (textBoxDevSriNo.Text.Length < 3)
            {
                // A two-character entry such as "AB" stops here. The dialog stays open and
                // keyvalue is unchanged.
                MessageBox.Show("Please enter the installer.");
                return;
            }
            // The other required fields fail silently, with no message shown.
            if (textBoxDownLoadInfoUrl.Text.Length == 0) return;
            if (textBoxWorkingDirectory.Text.Length == 0) return;
            if (textBoxExecFileName.Text.Length == 0) return;
            if (textBoxTin.Text.Length == 0) return;
            if (textBoxBhfid.Text.Length == 0) return;
            try
            {
                // The JSON keys below are the names later readers of the decoded key will look up.
                var setting_file = new JSONObject();
                setting_file.put("DownLoadInfoUrl", textBoxDownLoadInfoUrl.Text);
                setting_file.put("WorkingDirectory", textBoxWorkingDirectory.Text);
                setting_file.put("ExecFileName", textBoxExecFileName.Text);
                setting_file.put("Tin", textBoxTin.Text);
                setting_file.put("Bhfid", textBoxBhfid.Text);
                setting_file.put("DevSriNo", textBoxDevSriNo.Text);            
                // This constant is added next to the user's fields and cannot be edited in the
                // dialog.
                setting_file.put("SYSTEM_SECTOR", "eTIMS");
                // HttpUtility.UrlEncode escapes the JSON punctuation, so '{' becomes %7b and a
                // space becomes '+'. The caller gets one string that is safe to pass as a query
                // value.
                this.keyvalue = HttpUtility.UrlEncode(setting_file.ToString(), Encoding.GetEncoding("UTF-8"));
                // keyvalue is assigned first, so the key is already readable when ShowDialog
                // returns OK.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            } catch (Exception x)
            {
                // If any step throws, DialogResult is not set and the dialog stays open for
                // another try.
                MessageBox.Show(x.Message);
            }
        }

        /// <summary>
        /// いいえボタン押下時処理
        /// </summary>
        private void ButtonNoClick(object sender, System.EventArgs e)
        {
            // This handler runs before the Cancel DialogResult closes the form, so getKey returns
            // empty even if an earlier Confirm stored a key.
            this.keyvalue = "";
        }
        #region イベントハンドラ

        private void textBoxDownLoadInfoUrl_TextChanged(object sender, EventArgs e)
        {

        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// フォームがロードされた時の処理です。
        /// </summary>
        private void DialogForm_Load(object sender, System.EventArgs e)
        {
        }
        #endregion イベントハンドラ

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so only the base disposal runs here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
#region フォームコンポーネント

        IContainer components = null;
        Button buttonYes;
        Button buttonNo;
        GroupBox groupBox;
        GroupBox groupBox1;
        TextBox textBoxExecFileName;
        Label lblExecFileName;
        TextBox textBoxWorkingDirectory;
        Label lblWorkingDirectory;
        TextBox textBoxDownLoadInfoUrl;
        Label lblDownLoadInfoUrl;
        TextBox textBoxDevSriNo;
        Label label3;
        TextBox textBoxBhfid;
        Label label2;
        TextBox textBoxTin;
        Label label1;

        /// <summary>
        /// Inside groupBox, the Top-docked labels and text boxes stack in reverse order of adding,
        /// so the URL label that is added last sits at the top. groupBox1 is docked to the bottom.
        /// MaxLength caps the PIN at 11 characters and the branch ID at 2.
        /// </summary>
        private void InitializeComponent()
        {
            buttonYes = new Button();
            buttonNo = new Button();
            groupBox = new GroupBox();
            groupBox1 = new GroupBox();
            textBoxDevSriNo = new TextBox();
            label3 = new Label();
            textBoxBhfid = new TextBox();
            label2 = new Label();
            textBoxTin = new TextBox();
            label1 = new Label();
            textBoxExecFileName = new TextBox();
            lblExecFileName = new Label();
            textBoxWorkingDirectory = new TextBox();
            lblWorkingDirectory = new Label();
            textBoxDownLoadInfoUrl = new TextBox();
            lblDownLoadInfoUrl = new Label();
            groupBox.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // buttonYes
            // 
            buttonYes.Location = new Point(243, 276);
            buttonYes.Name = "buttonYes";
            buttonYes.Size = new Size(93, 51);
            buttonYes.TabIndex = 0;
            buttonYes.Text = "Confirm";
            buttonYes.UseVisualStyleBackColor = true;
            buttonYes.Click += new System.EventHandler(ButtonYesClick);
            // 
            // buttonNo
            // 
            buttonNo.Location = new Point(342, 276);
            buttonNo.Name = "buttonNo";
            buttonNo.Size = new Size(93, 51);
            buttonNo.TabIndex = 1;
            buttonNo.Text = "Cancel";
            buttonNo.UseVisualStyleBackColor = true;
            buttonNo.Click += new System.EventHandler(ButtonNoClick);
            // 
            // groupBox
            // 
            groupBox.Controls.Add(groupBox1);
            groupBox.Controls.Add(textBoxExecFileName);
            groupBox.Controls.Add(lblExecFileName);
            groupBox.Controls.Add(textBoxWorkingDirectory);
            groupBox.Controls.Add(lblWorkingDirectory);
            groupBox.Controls.Add(textBoxDownLoadInfoUrl);
            groupBox.Controls.Add(lblDownLoadInfoUrl);
            groupBox.ForeColor = Color.Blue;
            groupBox.Location = new Point(4, 8);
            groupBox.Name = "groupBox";
            groupBox.Padding = new Padding(5);
            groupBox.Size = new Size(441, 262);
            groupBox.TabIndex = 2;
            groupBox.TabStop = false;
            groupBox.Text = "Information";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(textBoxDevSriNo);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(textBoxBhfid);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(textBoxTin);
            groupBox1.Controls.Add(label1);
            groupBox1.Dock = DockStyle.Bottom;
            groupBox1.ForeColor = Color.Blue;
            groupBox1.Location = new Point(5, 179);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(431, 78);
            groupBox1.TabIndex = 9;
            groupBox1.TabStop = false;
            groupBox1.Text = "The authentication key";
            // 
            // textBoxDevSriNo
            // 
            textBoxDevSriNo.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 129);
            textBoxDevSriNo.Location = new Point(223, 40);
            textBoxDevSriNo.Name = "textBoxDevSriNo";
            textBoxDevSriNo.Size = new Size(205, 26);
            textBoxDevSriNo.TabIndex = 15;
            // 
            // label3
            // 
            label3.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 129);
            label3.ForeColor = Color.Maroon;
            label3.Location = new Point(223, 17);
            label3.Name = "label3";
            label3.Size = new Size(205, 23);
            label3.TabIndex = 14;
            label3.Text = "Serial No.";
            label3.TextAlign = ContentAlignment.BottomLeft;
            // 
            // textBoxBhfid
            // 
            textBoxBhfid.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 129);
            textBoxBhfid.Location = new Point(160, 41);
            textBoxBhfid.MaxLength = 2;
            textBoxBhfid.Name = "textBoxBhfid";
            textBoxBhfid.Size = new Size(54, 26);
            textBoxBhfid.TabIndex = 11;
            textBoxBhfid.Text = "00";
            // 
            // label2
            // 
            label2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 129);
            label2.ForeColor = Color.Maroon;
            label2.Location = new Point(160, 18);
            label2.Name = "label2";
            label2.Size = new Size(54, 23);
            label2.TabIndex = 10;
            label2.Text = "B. ID";
            label2.TextAlign = ContentAlignment.BottomLeft;
            // 
            // textBoxTin
            // 
            textBoxTin.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 129);
            textBoxTin.Location = new Point(11, 41);
            textBoxTin.MaxLength = 11;
            textBoxTin.Name = "textBoxTin";
            textBoxTin.Size = new Size(143, 26);
            textBoxTin.TabIndex = 9;
            textBoxTin.Text = "0000000000";
            // 
            // label1
            // 
            label1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 129);
            label1.ForeColor = Color.Maroon;
            label1.Location = new Point(11, 18);
            label1.Name = "label1";
            label1.Size = new Size(163, 23);
            label1.TabIndex = 8;
            label1.Text = "PIN";
            label1.TextAlign = ContentAlignment.BottomLeft;
            // 
            // textBoxExecFileName
            // 
            textBoxExecFileName.Dock = DockStyle.Top;
            textBoxExecFileName.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 129);
            textBoxExecFileName.Location = new Point(5, 139);
            textBoxExecFileName.Name = "textBoxExecFileName";
            textBoxExecFileName.Size = new Size(431, 26);
            textBoxExecFileName.TabIndex = 7;
            textBoxExecFileName.Text = "EBM2x.WPF.exe";
            // 
            // lblExecFileName
            // 
            lblExecFileName.Dock = DockStyle.Top;
            lblExecFileName.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 129);
            lblExecFileName.ForeColor = Color.Maroon;
            lblExecFileName.Location = new Point(5, 116);
            lblExecFileName.Name = "lblExecFileName";
            lblExecFileName.Size = new Size(431, 23);
            lblExecFileName.TabIndex = 6;
            lblExecFileName.Text = "Executable file name";
            lblExecFileName.TextAlign = ContentAlignment.BottomLeft;
            // 
            // textBoxWorkingDirectory
            // 
            textBoxWorkingDirectory.Dock = DockStyle.Top;
            textBoxWorkingDirectory.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 129);
            textBoxWorkingDirectory.Location = new Point(5, 90);
            textBoxWorkingDirectory.Name = "textBoxWorkingDirectory";
            textBoxWorkingDirectory.Size = new Size(431, 26);
            textBoxWorkingDirectory.TabIndex = 5;
            textBoxWorkingDirectory.Text = "C:/eTIMS-MultiPaypoint-Win/bin";
            // 
            // lblWorkingDirectory
            // 
            lblWorkingDirectory.Dock = DockStyle.Top;
            lblWorkingDirectory.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 129);
            lblWorkingDirectory.ForeColor = Color.Maroon;
            lblWorkingDirectory.Location = new Point(5, 67);
            lblWorkingDirectory.Name = "lblWorkingDirectory";
            lblWorkingDirectory.Size = new Size(431, 23);
            lblWorkingDirectory.TabIndex = 4;
            lblWorkingDirectory.Text = "Working directory";
            lblWorkingDirectory.TextAlign = ContentAlignment.BottomLeft;
            // 
            // textBoxDownLoadInfoUrl
            // 
            textBoxDownLoadInfoUrl.Dock = DockStyle.Top;
            textBoxDownLoadInfoUrl.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 129);
            textBoxDownLoadInfoUrl.Location = new Point(5, 41);
            textBoxDownLoadInfoUrl.Name = "textBoxDownLoadInfoUrl";
            textBoxDownLoadInfoUrl.Size = new Size(431, 26);
            textBoxDownLoadInfoUrl.TabIndex = 3;
            textBoxDownLoadInfoUrl.Text = "https://etims-api.kra.go.ke/etims-api";
            textBoxDownLoadInfoUrl.TextChanged += new System.EventHandler(textBoxDownLoadInfoUrl_TextChanged);
            // 
            // lblDownLoadInfoUrl
            // 
            lblDownLoadInfoUrl.Dock = DockStyle.Top;
            lblDownLoadInfoUrl.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 129);
            lblDownLoadInfoUrl.ForeColor = Color.Maroon;
            lblDownLoadInfoUrl.Location = new Point(5, 18);
            lblDownLoadInfoUrl.Name = "lblDownLoadInfoUrl";
            lblDownLoadInfoUrl.Size = new Size(431, 23);
            lblDownLoadInfoUrl.TabIndex = 1;
            lblDownLoadInfoUrl.Text = "Distribution Server URL";
            lblDownLoadInfoUrl.TextAlign = ContentAlignment.BottomLeft;
            // 
            // DialogForm
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(454, 339);
            Controls.Add(groupBox);
            Controls.Add(buttonNo);
            Controls.Add(buttonYes);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DialogForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Register an authentication key.";
            Load += new System.EventHandler(DialogForm_Load);
            DoubleClick += DialogFormDoubleClick;
            groupBox.ResumeLayout(false);
            groupBox.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }
        #endregion フォームコンポーネント
    }
}
