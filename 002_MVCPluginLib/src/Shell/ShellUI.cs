/*
 * Hosts a console-style shell in a rich text box: the user types after a prompt, Enter sends that
 * line's text to an IShellProcessor, and the processor's OnScriptFinished event writes the result
 * back followed by a fresh prompt. ProcessCmdKey intercepts editing and navigation keys so the
 * caret cannot move into or erase the prompt, and Up and Down swap the input line for entries from
 * a command history. While a command runs, isLocked swallows every key until the finish event
 * arrives. The processor's Output stream is emptied before each command and read back through one
 * StreamReader when it finishes.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MVCPluginLib.Data;
using MVCPluginLib.Plugins;
using System.Drawing;

namespace MVCPluginLib.Shell
{
    public partial class ShellUI : UserControl
    {
        private delegate void ProcessCommandDelegate(string command);
        /// <summary>
        /// Used with Invoke to rerun the finish handler on the control's UI thread.
        /// </summary>
        private delegate void processor_OnScriptFinishedDelegate(ScriptFinishedData data);

        private IShellProcessor processor;
        /// <summary>
        /// Wraps processor.Output and is rebuilt whenever the processor changes, so it always reads
        /// the current processor's stream.
        /// </summary>
        private System.IO.StreamReader howWeReadTheProcessorOutput;

        private List<string> history=new List<string>();
        /// <summary>
        /// Points at the history entry that Up shows next; Enter resets it to the newest entry.
        /// </summary>
        private int historyIndex;

        /// <summary>
        /// Set while a command is running; ProcessCmdKey then reports every key as handled so
        /// nothing is typed.
        /// </summary>
        private bool isLocked = false;

        /// <summary>
        /// Leaves processor null, so SetShellProcessor has to be called before keys reach the
        /// prompt handlers, which read processor.Prompt.
        /// </summary>
        public ShellUI()
        {
            InitializeComponent();

            init();
        }

        public ShellUI(IShellProcessor processor)
        {
            InitializeComponent();

            this.processor = processor;

            init();
        }

        /// <summary>
        /// With a processor, clears the sample text, prints the prompt and subscribes to the finish
        /// event.
        /// </summary>
        private void init()
        {
            if (processor != null)
            {
                howWeReadTheProcessorOutput = new System.IO.StreamReader(processor.Output);
                richTextBox1.Text = "";
                richTextBox1.AppendText(processor.Prompt);
                processor.OnScriptFinished += new OnScriptFinishedEvent(processor_OnScriptFinished);

            }

            richTextBox1.MouseClick+=new MouseEventHandler(richTextBox1_MouseClick);

        }

        /// <summary>
        /// Moves the caret to the end of the text after a click, so typing always continues on the
        /// prompt line.
        /// </summary>
        void richTextBox1_MouseClick(object sender, MouseEventArgs e)
        {
            richTextBox1.SelectionStart = richTextBox1.Text.Length;
            richTextBox1.ScrollToCaret();
            this.ParentForm.BringToFront();
            System.Windows.Forms.SendKeys.Send(" ");
            System.Windows.Forms.SendKeys.Send("{BS}");
        }

        /// <summary>
        /// Detaches the handler from the previous processor so only the new one writes into this
        /// control, then resets the text to the new prompt.
        /// </summary>
        public void SetShellProcessor(IShellProcessor processor)
        {
            if (this.processor != null)
            {
                this.processor.OnScriptFinished -=new OnScriptFinishedEvent(processor_OnScriptFinished);
            }
            this.processor = processor;
            howWeReadTheProcessorOutput = new System.IO.StreamReader(processor.Output);
            processor.OnScriptFinished += new OnScriptFinishedEvent(processor_OnScriptFinished);
            richTextBox1.Text = processor.Prompt;
        
 
        }

        /// <summary>
        /// If the processor is not ready the command is dropped silently, even though ProcessEnter
        /// has already added it to the history.
        /// </summary>
        public void ProcessCommand(string command)
        {
            if (!processor.ReadyForCommand) return;
            isLocked = true;
            // Truncating the stream means the finish handler reads only this command's output.
            processor.Output.SetLength(0);
            processor.ProcessCommand(command);

        }

        void processor_OnScriptFinished(ScriptFinishedData data)
        {
            // The lock is released before the thread check, so it is already cleared when the
            // handler reruns through Invoke.
            isLocked = false;
            if (this.InvokeRequired)
            {
                this.Invoke(new processor_OnScriptFinishedDelegate(processor_OnScriptFinished), data);
                return;
            }

            richTextBox1.AppendText("\n");
            if (data.IsError == false)
            {
                richTextBox1.SelectionColor = Color.Yellow;
                // Rewinds to the start because the processor wrote from position zero after
                // SetLength(0).
                processor.Output.Seek(0, System.IO.SeekOrigin.Begin);
                string output = howWeReadTheProcessorOutput.ReadToEnd();
                richTextBox1.AppendText(output);
                richTextBox1.SelectionColor = Color.White;
            }
            else
            {
                richTextBox1.SelectionColor = Color.IndianRed;
                richTextBox1.AppendText(data.ErrorMessage);
                richTextBox1.SelectionColor = Color.White;
            }
            richTextBox1.AppendText("\n\n");

            richTextBox1.AppendText(processor.Prompt);
            richTextBox1.SelectionStart = richTextBox1.Text.Length;
            richTextBox1.ScrollToCaret();
            this.ParentForm.BringToFront();
            // Sends a space and then a backspace to the active window, leaving the text unchanged
            // once both keys are handled.
            System.Windows.Forms.SendKeys.Send(" ");
            System.Windows.Forms.SendKeys.Send("{BS}");
        }
        


        /// <summary>
        /// Returning true marks a key as handled so the text box never receives it; returning false
        /// lets the base class and the text box handle it normally.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (isLocked) return true;
    

            if (msg.Msg == ((int)WinProc.WM_KEYDOWN) 
                || msg.Msg == ((int)WinProc.WM_SYSKEYDOWN))//First Key Call.
            {
                switch (keyData)
                {
                    case Keys.Tab:
                        return ProcessTabKey();
                    case Keys.Return:
                        return ProcessEnter();
                    case Keys.Back:
                        return ProcessBackspace();
                    case Keys.Down:
                        return ProcessArrowDown();
                    case Keys.Up:
                        return ProcessArrowUp();
                    case Keys.Left:
                        return ProcessArrowLeft();
                    case Keys.Right:
                        return ProcessArrorRight();
                    case Keys.Home:
                        return ProcessHome();
                    case Keys.End:
                        // End is passed on to the base handling.
                        break;
                    case Keys.PageUp:
                        return true;
                    case Keys.PageDown:
                        return true;
                    case Keys.Control | Keys.Home:
                        return true;
                    case Keys.Control | Keys.End:
                        return true;
                    case Keys.Shift | Keys.Return:
                        return true;
                
                }

            }
       
            return base.ProcessCmdKey(ref msg, keyData); // base at last.
        }

        /// <summary>
        /// Swallows Backspace when the caret is at or before the end of the prompt. With prompt
        /// "&gt; " (length 2) and the line starting at index 40, a caret at 42 is blocked, while a
        /// caret at 43 deletes normally.
        /// </summary>
        private bool ProcessBackspace()
        {
            int l = richTextBox1.GetLineFromCharIndex(richTextBox1.SelectionStart);
            int i = richTextBox1.GetFirstCharIndexFromLine(l);
            int s = richTextBox1.SelectionStart;
            return (i + processor.Prompt.Length) >= s;
        
        }

        /// <summary>
        /// Places the caret just after the prompt instead of at column zero.
        /// </summary>
        private bool ProcessHome()
        {
             

            richTextBox1.SelectionStart = richTextBox1.GetFirstCharIndexOfCurrentLine() + processor.Prompt.Length;
            return true;
        }

        private bool ProcessArrorRight()
        {
            int line = richTextBox1.GetLineFromCharIndex(richTextBox1.SelectionStart);
            // The line index is clamped to the last entry of Lines so the array lookup stays in
            // range.
            if (line >= richTextBox1.Lines.Length)
            {
                line = richTextBox1.Lines.Length - 1;
            }
            int firstchar = richTextBox1.GetFirstCharIndexOfCurrentLine();
            int chars = richTextBox1.Lines[line].Length;
            int selectPos = richTextBox1.SelectionStart;
            // Blocks Right once the caret reaches the end of the line's text.
            return (selectPos >= (chars + firstchar));
        
        }

        /// <summary>
        /// Uses the same prompt-boundary check as Backspace, so Left stops right after the prompt.
        /// </summary>
        private bool ProcessArrowLeft()
        {
            int l = richTextBox1.GetLineFromCharIndex(richTextBox1.SelectionStart);
            int i = richTextBox1.GetFirstCharIndexFromLine(l);
            int s = richTextBox1.SelectionStart;
            return (i + processor.Prompt.Length) >= s;
        }

        private bool ProcessEnter()
        {
            int line = richTextBox1.GetLineFromCharIndex(richTextBox1.SelectionStart);
            if (line >= richTextBox1.Lines.Length)
            {
                line = richTextBox1.Lines.Length - 1;
                
            }
            // Everything after the prompt on the caret's line is the command; true is returned so
            // the text box does not insert a newline itself.
            string command = richTextBox1.Lines[line].Substring(processor.Prompt.Length);
            history.Add(command);
            historyIndex = history.Count - 1;
            // here we process the command.
            ProcessCommand(command);
            return true;
        }

        private bool ProcessTabKey()
        {
            return true;
        }

        /// <summary>
        /// After Up, historyIndex sits one below the entry shown, so +2 then -1 moves forward one
        /// entry. Example with 3 entries: Enter sets the index to 2, Up shows [2] and leaves 1, Up
        /// shows [1] and leaves 0, Down shows [2] and leaves 1.
        /// </summary>
        private bool ProcessArrowDown()
        {
            if (history.Count == 0 || historyIndex >= (history.Count -2) ) return true;
            historyIndex += 2;
            int line=richTextBox1.GetLineFromCharIndex(richTextBox1.SelectionStart);
            if (line >= richTextBox1.Lines.Length)
            {
                line = richTextBox1.Lines.Length - 1; 
            }
            int chars = richTextBox1.Lines[line].Length;
            // Removes the last chars characters of the whole text, treating the caret line as the
            // final line, then rewrites it as prompt plus the history entry.
            richTextBox1.SelectionStart = richTextBox1.Text.Length - chars;
            richTextBox1.SelectionLength = chars;
            richTextBox1.SelectedText = "";
            richTextBox1.AppendText(processor.Prompt);
            richTextBox1.AppendText(history[historyIndex]);
            historyIndex--;
            return true;


        }

        private bool ProcessArrowUp()
        {
            // Index -1 means the oldest entry has already been shown.
            if (history.Count == 0 || historyIndex  < 0 ) return true;
            int line = richTextBox1.GetLineFromCharIndex(richTextBox1.SelectionStart);
            if (line >= richTextBox1.Lines.Length)
            {
                line = richTextBox1.Lines.Length - 1;

            }
            int chars = richTextBox1.Lines[line].Length;
            richTextBox1.SelectionStart = richTextBox1.Text.Length - chars;
            richTextBox1.SelectionLength = chars;
            richTextBox1.SelectedText = "";
            richTextBox1.AppendText(processor.Prompt);
            richTextBox1.AppendText(history[historyIndex]);
            historyIndex--;
            return true;


        }



      
    }
}
