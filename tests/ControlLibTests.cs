/*
 * xUnit tests drive the control library's forms and controls through the Ui helpers. For modal
 * calls, a callback passed to Ui.After reads or answers the open form while the test's own call is
 * still blocked, and the test asserts what it captured after the call returns. AsyncExecuteForm is
 * checked for running work off the calling thread and for how it closes after success or failure.
 * MessageBoxEx is checked for its buttons, icons and keyboard answers. ProgressBarEx is checked
 * for moving only while visible, TextBoxEx and HexTextBox for how they filter and format
 * keystrokes, and WinCE for taskbar visibility through native calls.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DorvaTor.ControlLib;
using DorvaTor.ControlLib.BasicControl;
using DorvaTor.ControlLib.Win32;
using SerialTest.DefineControl;
using Xunit;

namespace Tests
{
    public class AsyncExecuteFormTests
    {
        [Fact]
        public void WorkRunsOnAWorkerThreadReportsStepsAndClosesAfterComplete()
        {
            Ui.Run(() =>
            {
                AsyncExecuteForm form = AsyncExecuteForm.Instance;
                // Two runs on the same shared instance check that it can be shown again after
                // closing and that it shows the new step text.
                for (int run = 1; run <= 2; run++)
                {
                    // A zero means the delegate never ran, since managed thread ids are positive.
                    int workThread = 0, completeThread = 0;
                    string text = null;
                    bool barVisible = false;
                    // At 400 ms the work is still inside its 800 ms sleep, so the label must
                    // already show the ChangeMessage text and the bar must still be visible.
                    Ui.After(400, () =>
                    {
                        text = Ui.Find<Label>(form, "lblMsg").Text;
                        barVisible = Ui.Find<ProgressBarEx>(form, "progressBarEx1").Visible;
                    });
                    form.ShowMessage("Loading", "Task", delegate(AsyncExecuteForm f)
                    {
                        workThread = Thread.CurrentThread.ManagedThreadId;
                        // The delegate captures the loop variable, which every iteration of the
                        // for loop shares. It still reads this run's value only because
                        // ShowMessage returns after the work has ended.
                        f.ChangeMessage("Step " + run);
                        Thread.Sleep(800);
                    }, delegate { completeThread = Thread.CurrentThread.ManagedThreadId; }, true);

                    // The assertions run after ShowMessage returns, so the test expects it to
                    // block until the work and completion are done.
                    Assert.Equal("Step " + run, text);
                    Assert.True(barVisible);
                    Assert.NotEqual(0, workThread);
                    // The work must run on a different thread than the caller, and the completion
                    // delegate must run back on the caller's thread.
                    Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, workThread);
                    Assert.Equal(Thread.CurrentThread.ManagedThreadId, completeThread);
                    Assert.False(form.Visible);
                    Ui.AssertCentred(form);
                }
            });
        }

        [Fact]
        public void FailingWorkShowsTheErrorWithOkAndClosesByTimerOrByEnter()
        {
            Ui.Run(() =>
            {
                AsyncExecuteForm form = AsyncExecuteForm.Instance;
                bool completed = false;
                string text = null;
                bool okVisible = false, barVisible = true;
                Ui.After(400, () =>
                {
                    text = Ui.Find<Label>(form, "lblMsg").Text;
                    okVisible = Ui.Find<Button>(form, "btnOK").Visible;
                    barVisible = Ui.Find<ProgressBarEx>(form, "progressBarEx1").Visible;
                });
                Stopwatch watch = Stopwatch.StartNew();
                form.ShowMessage("Loading", "Task", delegate { throw new InvalidOperationException("boom"); },
                    delegate { completed = true; }, true);
                // With autoClose true, the error closes by itself. ShowMessage must return no
                // sooner than the 400 ms callback and well before 3 s.
                Assert.InRange(watch.ElapsedMilliseconds, 400, 3000);
                // The expected text is a fixed prefix followed by the exception's Message.
                Assert.Equal("发生异常:boom", text);
                Assert.True(okVisible);
                // In the error state the OK button replaces the progress bar.
                Assert.False(barVisible);
                // The completion delegate must not run when the work throws.
                Assert.False(completed);

                // Without autoClose the error stays past the timer until Enter.
                bool openAfterTimer = false;
                // At 1.5 s the form must still be open; key code 13 (Enter) then closes it.
                Ui.After(1500, () =>
                {
                    openAfterTimer = form.Visible;
                    Ui.Key(form, 13);
                });
                // The close at 6 s is a fallback against hanging. The 1500 to 5000 ms range shows
                // that Enter, not this fallback, ended the call.
                Ui.After(6000, () => form.Close());
                watch.Restart();
                form.ShowMessage("Loading", "Task", delegate { throw new InvalidOperationException("boom"); }, null, false);
                Assert.True(openAfterTimer);
                Assert.InRange(watch.ElapsedMilliseconds, 1500, 5000);
            });
        }
    }

    public class MessageBoxExTests
    {
        /// <summary>
        /// Icons are compared by a single pixel at (15, 15) taken from the library's embedded
        /// resource bitmap with the given name.
        /// </summary>
        static Color IconColor(string resource)
        {
            ResourceManager resources = new ResourceManager("DorvaTor.ControlLib.Properties.Resources", typeof(MessageBoxEx).Assembly);
            return ((Bitmap)resources.GetObject(resource)).GetPixel(15, 15);
        }

        [Fact]
        public void ShowAskOffersYesAndNoWithItsIconAndReturnsTheAnswer()
        {
            Ui.Run(() =>
            {
                MessageBoxEx box = MessageBoxEx.Instance;
                string text = null, caption = null;
                bool yes = false, no = false, ok = true;
                Color icon = Color.Empty;
                // The callback records the box's state and then clicks No, which ends the modal
                // ShowAsk call.
                Ui.After(300, () =>
                {
                    text = Ui.Find<Label>(box, "lblMsg").Text;
                    caption = box.Text;
                    yes = Ui.Find<Button>(box, "btnYes").Visible;
                    no = Ui.Find<Button>(box, "btnNo").Visible;
                    ok = Ui.Find<Button>(box, "btnOK").Visible;
                    icon = ((Bitmap)Ui.Find<PictureBox>(box, "picImg").Image).GetPixel(15, 15);
                    Ui.Find<Button>(box, "btnNo").PerformClick();
                });
                Assert.Equal(DialogResult.No, box.ShowAsk("Delete?", "Confirm"));
                Assert.Equal("Delete?", text);
                Assert.Equal("Confirm", caption);
                Ui.AssertCentred(box);
                // A question shows Yes and No and hides OK.
                Assert.True(yes && no && !ok);
                Assert.Equal(IconColor("Ask"), icon);
            });
        }

        /// <summary>
        /// Each one-button method is paired with the resource name of the icon it should show.
        /// </summary>
        [Theory]
        [InlineData("Show", "Msg")]
        [InlineData("ShowWarning", "Warn")]
        [InlineData("ShowError", "Error")]
        public void OneButtonBoxesShowOkAloneWithTheirIcon(string method, string resource)
        {
            Ui.Run(() =>
            {
                MessageBoxEx box = MessageBoxEx.Instance;
                bool yes = true, ok = false;
                Color icon = Color.Empty;
                Ui.After(300, () =>
                {
                    yes = Ui.Find<Button>(box, "btnYes").Visible;
                    ok = Ui.Find<Button>(box, "btnOK").Visible;
                    icon = ((Bitmap)Ui.Find<PictureBox>(box, "picImg").Image).GetPixel(15, 15);
                    Ui.Find<Button>(box, "btnOK").PerformClick();
                });
                // Reflection picks each method's (string, string) overload by name, so one test
                // body covers all three; Invoke returns the DialogResult boxed.
                DialogResult result = (DialogResult)typeof(MessageBoxEx).GetMethod(method, new[] { typeof(string), typeof(string) })
                    .Invoke(box, new object[] { "Text", "Caption" });
                Assert.Equal(DialogResult.OK, result);
                Assert.True(ok && !yes);
                Assert.Equal(IconColor(resource), icon);
            });
        }

        [Fact]
        public void EnterAndBackspaceAnswerTheBox()
        {
            Ui.Run(() =>
            {
                MessageBoxEx box = MessageBoxEx.Instance;
                // Keys go where the window system sends them: to the focused button.
                Ui.After(300, () => Ui.Key(box.ActiveControl, 13));
                Assert.Equal(DialogResult.Yes, box.ShowAsk("Go on?"));
                // Key code 8 (Backspace) answers No.
                Ui.After(300, () => Ui.Key(box.ActiveControl, 8));
                Assert.Equal(DialogResult.No, box.ShowAsk("Go on?"));
                // Enter on a one-button box answers OK.
                Ui.After(300, () => Ui.Key(box.ActiveControl, 13));
                Assert.Equal(DialogResult.OK, box.Show("Done"));
            });
        }
    }

    public class ProgressBarExTests
    {
        [Fact]
        public void BlockMovesWhileVisibleAndStopsWhenHidden()
        {
            Ui.Run(() =>
            {
                Form form = new Form();
                ProgressBarEx bar = new ProgressBarEx { Width = 200 };
                form.Controls.Add(bar);
                // Made visible before the form has a window, as AsyncExecuteForm.ShowMessage does.
                bar.Visible = true;
                form.Show();
                // The moving block is the bar's first child control.
                Control block = bar.Controls[0];
                int start = block.Left;
                Assert.True(Ui.PumpUntil(() => block.Left > start, 1000));

                // The 100 ms pump lets any pending tick run, so the position recorded after it
                // must stay fixed for the next 300 ms.
                bar.Visible = false;
                Ui.Pump(100);
                int stopped = block.Left;
                Ui.Pump(300);
                Assert.Equal(stopped, block.Left);
                form.Close();
            });
        }
    }

    public class TextBoxExTests
    {
        /// <summary>
        /// The tests treat form.Controls[0] and form.Controls[2] as the neighbours before and after
        /// the box.
        /// </summary>
        static void InForm(Action<Form, TextBoxEx> body)
        {
            Ui.InForm(new TextBoxEx(), body);
        }

        [Fact]
        public void IntegerTakesDigitsAndBackspaceOnly()
        {
            InForm((form, box) =>
            {
                box.InputType = InputTypeEnum.Integer;
                box.Text = "";
                // Integer mode drops the letter, the dot and the minus, leaving "123".
                Ui.Type(box, "1a2.-3");
                Assert.Equal("123", box.Text);
                Ui.Key(box, 8, '\b');
                Assert.Equal("12", box.Text);
            });
        }

        [Fact]
        public void DecimalTakesOneDotAndNotFirst()
        {
            InForm((form, box) =>
            {
                box.InputType = InputTypeEnum.Decimal;
                box.Text = "";
                // The leading dot is refused because the text is still empty. The x is dropped,
                // the first dot after "12" is kept, and the later dot is refused because one
                // already exists.
                Ui.Type(box, ".1x2.5.");
                Assert.Equal("12.5", box.Text);
            });
        }

        [Fact]
        public void PlainBoxFiltersNothingAndNumberTypesTurnEmptyTextIntoZero()
        {
            InForm((form, box) =>
            {
                // The default String mode accepts every character.
                Ui.Type(box, "a.1");
                Assert.Equal("a.1", box.Text);
                // Switching to a number type turns blank text, including whitespace, into "0".
                // Non-blank text such as "7" is kept.
                box.Text = " ";
                box.InputType = InputTypeEnum.Integer;
                Assert.Equal("0", box.Text);
                box.Text = "";
                box.InputType = InputTypeEnum.Decimal;
                Assert.Equal("0", box.Text);
                box.Text = "7";
                box.InputType = InputTypeEnum.Integer;
                Assert.Equal("7", box.Text);
            });
        }

        [Fact]
        public void FocusSelectsAllOrPutsTheCaretAtTheEnd()
        {
            InForm((form, box) =>
            {
                box.Text = "1234";
                // Focus comes from the neighbour so that the box really gets it again; by default
                // all four characters are selected.
                form.Controls[0].Focus();
                box.Focus();
                Assert.Equal(4, box.SelectionLength);

                // With CanSelectAll off, the caret goes to the end with nothing selected.
                box.CanSelectAll = false;
                form.Controls[0].Focus();
                box.Focus();
                Assert.Equal(4, box.SelectionStart);
                Assert.Equal(0, box.SelectionLength);
            });
        }

        [Fact]
        public void KeysRaiseEnterMoveFocusAndAppendTheDot()
        {
            InForm((form, box) =>
            {
                int enters = 0;
                box.KeyDownEnter += delegate { enters++; };
                Ui.Key(box, 13);
                Assert.Equal(1, enters);

                // Key code 40 (Down) moves focus to the next control, and 38 (Up) moves it to the
                // previous one.
                Ui.Key(box, 40);
                Assert.True(form.Controls[2].Focused);
                box.Focus();
                Ui.Key(box, 38);
                Assert.True(form.Controls[0].Focused);

                box.InputType = InputTypeEnum.Integer;
                box.Text = "12";
                // Key code 106 is the keypad multiply key. Integer mode ignores it. In Decimal
                // mode the first press appends a dot with the caret after it, and the second press
                // is refused because a dot already exists.
                Ui.Key(box, 106, '*');
                Assert.Equal("12", box.Text);
                box.InputType = InputTypeEnum.Decimal;
                Ui.Key(box, 106, '*');
                Ui.Key(box, 106, '*');
                Assert.Equal("12.", box.Text);
                Assert.Equal(3, box.SelectionStart);
            });
        }
    }

    public class HexTextBoxTests
    {
        static void InForm(Action<Form, HexTextBox> body)
        {
            Ui.InForm(new HexTextBox { InputType = InputTypeEnums.Hexadecimal }, body);
        }

        [Fact]
        public void HexDigitsAreGroupedInPairsAndOtherKeysRefused()
        {
            InForm((form, box) =>
            {
                // Hex digits keep their case, and G, z and - are refused. The pairs end up
                // separated by exactly one space.
                Ui.Type(box, "AbGz-C9 f");
                Assert.Equal("Ab C9 f", box.Text);
            });
        }

        [Fact]
        public void BackspaceAfterAWholeGroupRemovesTheGroup()
        {
            InForm((form, box) =>
            {
                Ui.Type(box, "ABCDEF");
                Assert.Equal("AB CD EF", box.Text);
                // Backspace at the end after a whole pair removes the pair and the space before
                // it: "AB CD EF" becomes "AB CD".
                Ui.Key(box, 8, '\b');
                Assert.Equal("AB CD", box.Text);
                Ui.Key(box, 8, '\b');
                Ui.Key(box, 8, '\b');
                Assert.Equal("", box.Text);

                // At the start nothing goes; after the first group, the group and its space go.
                Ui.Type(box, "ABCDEF");
                // With the caret at the start, Backspace removes nothing.
                box.Select(0, 0);
                Ui.Key(box, 8, '\b');
                Assert.Equal("AB CD EF", box.Text);
                // With the caret right after the first pair, Backspace removes that pair and the
                // space after it.
                box.Select(2, 0);
                Ui.Key(box, 8, '\b');
                Assert.Equal("CD EF", box.Text);
            });
        }

        [Fact]
        public void LeavingTheBoxPadsAHalfGroup()
        {
            InForm((form, box) =>
            {
                Ui.Type(box, "ABC");
                // Leaving the box pads the half pair "C" to "C0"; leaving it again adds nothing
                // more.
                form.Controls[0].Focus();
                Assert.Equal("AB C0", box.Text);
                box.Focus();
                form.Controls[0].Focus();
                Assert.Equal("AB C0", box.Text);
            });
        }
    }

    public class WinCETests
    {
        /// <summary>
        /// Both functions come from the native core library and work with window handles as int.
        /// </summary>
        [DllImport("coredll.dll")]
        static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("coredll.dll")]
        static extern int IsWindowVisible(int hwnd);

        [Fact]
        public void VisibleTastBarHidesAndShowsTheTaskbar()
        {
            // The test finds the taskbar window by its class name. IsWindowVisible then reports 0
            // for hidden and 1 for shown.
            int taskbar = FindWindow("HHTaskBar", null);
            WinCE.VisibleTastBar(false);
            Assert.Equal(0, IsWindowVisible(taskbar));
            WinCE.VisibleTastBar(true);
            Assert.Equal(1, IsWindowVisible(taskbar));
        }
    }
}
