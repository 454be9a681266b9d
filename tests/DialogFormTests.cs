/*
 * Drives a live DialogForm through its controls and checks the key and dialog result it leaves.
 * xUnit builds a new instance per test, so each test gets a freshly shown form that Dispose
 * releases. Controls are found by name, and clickConfirm captures and closes any message box the
 * confirm button opens.
 */
using System;
using System.Reflection;
using System.Web;
using System.Windows.Forms;
using Xunit;

namespace EBM2xLauncher.Tests
{
    /// <summary>
    ///DialogForm を実際に表示して操作するテスト
    /// </summary>
    public class DialogFormTests : IDisposable
    {
        DialogForm form = new DialogForm();

        public DialogFormTests()
        {
            // Showing the form puts it in Application.OpenForms, which clickConfirm relies on to
            // tell it apart from a message box.
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        TextBox textBox(string name)
        {
            // Searches nested controls too; an unknown name makes the index throw, failing the
            // test.
            return (TextBox)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        ///  確認ボタンを押し、その間に開いたメッセージボックスを閉じて、その文言を返します。
        /// </summary>
        string clickConfirm()
        {
            string shown = null;
            // A Windows Forms timer ticks on the UI thread, which keeps pumping messages while the
            // modal box is open, so the handler can close it; with no box, shown stays null.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    // Any other open form is taken to be the message box.
                    if (open == form) continue;
                    // Under Mono a message box is a form that keeps its text in msgbox_text.
                    shown = (string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
                    open.Close();
                    break;
                }
            };
            timer.Start();
            ((Button)form.Controls.Find("buttonYes", true)[0]).PerformClick();
            // PerformClick returns only after the box is closed, so the timer is stopped here and
            // cannot fire into later steps.
            timer.Stop();
            timer.Dispose();
            return shown;
        }

        void fillGoodInput()
        {
            textBox("textBoxDownLoadInfoUrl").Text = "https://localhost/api";
            textBox("textBoxWorkingDirectory").Text = "C:\\bin";
            // The tab here, and the quote and space in the serial number, exercise JSON escaping
            // and URL encoding.
            textBox("textBoxExecFileName").Text = "Run\t.exe";
            textBox("textBoxTin").Text = "123";
            textBox("textBoxBhfid").Text = "01";
            textBox("textBoxDevSriNo").Text = "SN 1\"";
        }

        [Fact]
        public void OpensWithDefaultValuesAndTitle()
        {
            Assert.Equal("Register an authentication key.", form.Text);
            Assert.Equal("https://etims-api.kra.go.ke/etims-api", textBox("textBoxDownLoadInfoUrl").Text);
            Assert.Equal("C:/eTIMS-MultiPaypoint-Win/bin", textBox("textBoxWorkingDirectory").Text);
            Assert.Equal("EBM2x.WPF.exe", textBox("textBoxExecFileName").Text);
            Assert.Equal("0000000000", textBox("textBoxTin").Text);
            Assert.Equal("00", textBox("textBoxBhfid").Text);
            Assert.Equal("", textBox("textBoxDevSriNo").Text);
        }

        [Fact]
        public void ConfirmWithGoodInputGivesTheEncodedJson()
        {
            fillGoodInput();
            // Null means no message box opened.
            Assert.Null(clickConfirm());

            Assert.Equal("{\"DownLoadInfoUrl\":\"https://localhost/api\",\"WorkingDirectory\":\"C:\\\\bin\","
                + "\"ExecFileName\":\"Run\\u0009.exe\",\"Tin\":\"123\",\"Bhfid\":\"01\",\"DevSriNo\":\"SN 1\\\"\","
                + "\"SYSTEM_SECTOR\":\"eTIMS\"}", HttpUtility.UrlDecode(form.getKey()));
            Assert.Contains("SN+1", form.getKey());
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }

        [Fact]
        public void ConfirmWithShortSerialNumberShowsAMessage()
        {
            fillGoodInput();
            textBox("textBoxDevSriNo").Text = "SN";
            Assert.Equal("Please enter the installer.", clickConfirm());
            Assert.Equal("", form.getKey());
            Assert.Equal(DialogResult.None, form.DialogResult);
        }

        [Fact]
        public void ConfirmWithAnEmptyFieldKeepsTheKey()
        {
            fillGoodInput();
            clickConfirm();
            string key = form.getKey();
            // With one field empty, confirm shows no message and keeps the key from the earlier
            // confirm.
            textBox("textBoxTin").Text = "";
            // As when the dialog is shown again.
            form.DialogResult = DialogResult.None;
            Assert.Null(clickConfirm());
            Assert.Equal(key, form.getKey());
            Assert.Equal(DialogResult.None, form.DialogResult);
        }

        [Fact]
        public void CancelEmptiesTheKey()
        {
            fillGoodInput();
            clickConfirm();
            ((Button)form.Controls.Find("buttonNo", true)[0]).PerformClick();
            Assert.Equal("", form.getKey());
            Assert.Equal(DialogResult.Cancel, form.DialogResult);
        }

        [Fact]
        public void DoubleClickResetsAllButTheSerialNumber()
        {
            fillGoodInput();
            // OnDoubleClick is protected, so it is called by reflection to act as a double-click
            // on the form.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { EventArgs.Empty });
            Assert.Equal("https://etims-api.kra.go.ke/etims-api", textBox("textBoxDownLoadInfoUrl").Text);
            Assert.Equal("C:/eTIMS-MultiPaypoint-Win/bin", textBox("textBoxWorkingDirectory").Text);
            Assert.Equal("EBM2x.WPF.exe", textBox("textBoxExecFileName").Text);
            Assert.Equal("0000000000", textBox("textBoxTin").Text);
            Assert.Equal("00", textBox("textBoxBhfid").Text);
            Assert.Equal("SN 1\"", textBox("textBoxDevSriNo").Text);
        }
    }
}
