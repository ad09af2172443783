/*
 * A WinForms panel that runs UI work on its own thread through Invoke and shows modal dialogs laid
 * exactly over itself on screen. The download and update progress boxes, the toast and the message
 * boxes are each placed at the panel's screen origin and given the panel's size, then shown
 * modally. The ShowMessage overloads call themselves again through Invoke when they are reached
 * off the UI thread, and they hand the DialogResult back to that caller. A nested monitor-guarded
 * flag lets one thread block until another reports that a form is shown.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Jalrorix
{
    public class FormPanel : Panel
    {
        public AppContext Context;
        /// <summary>
        /// Assigned by ShowUpdateForm each time it runs; earlier instances are simply replaced.
        /// </summary>
        public FormShowDownloading fmUpdating;
        /// <summary>
        /// Assigned by ShowDownloadForm each time it runs.
        /// </summary>
        public FormShowDownloading fmDownloading;
        public FormShowSynchronized UpdateFormSync;
        /// <summary>
        /// Holds the box most recently opened by ShowDownloadForm or ShowUpdateForm; the
        /// ShowMessage overloads do not set it.
        /// </summary>
        public FormMessageBoxEx CurrentMessageBox = null;
        /// <summary>
        /// Never assigned in this class, and ShowToast uses it without a null check, so it must be
        /// set before ShowToast is called.
        /// </summary>
        public FormMessageBoxEx mToast;
        /// <summary>
        /// Set to true by CloseToast even when no toast exists; nothing here resets it to false.
        /// </summary>
        public bool IsToastClosed = false;

        /// <summary>
        /// A boolean guarded by this object's own monitor: GetState blocks while the flag is false
        /// until SetState pulses, and UnSetState clears it without waking anyone.
        /// </summary>
        public class FormShowSynchronized
        {
            private bool IsFormShown = false;

            public bool GetState()
            {
                Monitor.Enter(this);
                try
                {
                    if (IsFormShown == false)
                    {
                        // Wait releases the lock while blocked and takes it back before returning;
                        // the check is an if, so after a single wake the method returns whatever
                        // the flag holds at that moment.
                        Monitor.Wait(this);
                    }
                    return IsFormShown;
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }

            /// <summary>
            /// After this, the next GetState call blocks again until SetState runs.
            /// </summary>
            public void UnSetState()
            {
                Monitor.Enter(this);
                try
                {
                    if (IsFormShown == true)
                    {
                        this.IsFormShown = false;
                    }            
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }

            public void SetState()
            {
                Monitor.Enter(this);
                try
                {
                    if (IsFormShown == false)
                    {                     
                        this.IsFormShown = true;
                    }
                    // Pulses even when the flag was already true. A pulse with no waiter is lost,
                    // so a SetState that comes before GetState is remembered only through the
                    // flag.
                    Monitor.Pulse(this);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        public FormPanel()
        {
            // Only the sync object is created here; the form fields stay null until the Show
            // methods fill them.
            UpdateFormSync = new FormShowSynchronized();
        }

        //关闭一个窗体
        public void CloseForm(Form form)
        {
            // Invoke runs the delegate on the panel's UI thread and blocks the caller until Close
            // returns; a null form is ignored.
            this.Invoke(new EventHandler(delegate
            {
                if (form != null)
                {
                    form.Close();
                }

            }));
        }

        //显示正在下载
        public delegate void DelegateShowDownloading();
        public void ShowDownloadForm(Form currentForm)
        {
            // ShowDialog runs inside a synchronous Invoke, so the calling thread stays blocked
            // until this progress dialog is closed, for example by CloseForm from another thread.
            this.Invoke(new EventHandler(delegate {
                fmDownloading = new FormShowDownloading(this, AppContext.GetString("FormPCToolDownLoad"));
                FormMessageBoxEx messageBox = new FormMessageBoxEx(fmDownloading);
                CurrentMessageBox = messageBox;
                // Location and size are set from the panel so the modal box covers exactly the
                // panel area on screen: its client origin, not its place in the parent.
                messageBox.Location = this.PointToScreen(System.Drawing.Point.Empty);
                messageBox.Size = new System.Drawing.Size(this.Width, this.Height);
                messageBox.ShowDialog(currentForm);
            }));
        }

        /// <summary>
        /// Same pattern as ShowDownloadForm, using the updating text and storing the content form
        /// in fmUpdating.
        /// </summary>
        public void ShowUpdateForm(Form currentForm)
        {
            this.Invoke(new EventHandler(delegate
            {
                fmUpdating = new FormShowDownloading(this, AppContext.GetString("FormUpdating"));
                FormMessageBoxEx messageBox = new FormMessageBoxEx(fmUpdating);
                CurrentMessageBox = messageBox;
                messageBox.Location = this.PointToScreen(System.Drawing.Point.Empty);
                messageBox.Size = new System.Drawing.Size(this.Width, this.Height);
                messageBox.ShowDialog(currentForm);
            }));
        }

        public delegate void DelegateShowUpdating();

        //显示窗体
        public delegate void DelegateShowForm(string FromName);
        /// <summary>
        /// Hides the old form before showing and focusing the new one; either argument may be null,
        /// and the matching step is then skipped.
        /// </summary>
        public void ShowForm(Form newform, Form oldForm)
        {
            this.Invoke(new EventHandler(delegate
            {
                if (oldForm != null)
                {
                    oldForm.Hide();
                }
               
                if (newform != null)
                {
                    newform.Show();
                    newform.Focus();
                }

            }));
        }

        /// <summary>
        /// The wait cursor stays until the modal toast closes, because the reset to Arrow runs only
        /// after ShowDialog returns; the caller of ShowToast is blocked for the same time.
        /// </summary>
        public void ShowToast(string msg, Form form)
        {
            this.Invoke(new EventHandler(delegate
            {
                AppContext.AppLoger.log.Debug("[] start toast");
                this.Cursor = Cursors.WaitCursor;
                mToast.Location = this.PointToScreen(System.Drawing.Point.Empty);
                mToast.Size = new System.Drawing.Size(this.Width, this.Height);
                mToast.ShowDialog(form);
                this.Cursor = Cursors.Arrow;
            }));
        }

        /// <summary>
        /// Not marshaled through Invoke, so ExtForm is set on the caller's thread; nothing happens
        /// when there is no toast.
        /// </summary>
        public void AddMessageBoxToToast(FormMessageBox form)
        {
            if (mToast != null)
            {
                mToast.ExtForm = form;
            }
        }

        public void CloseToast()
        {
            this.Invoke(new EventHandler(delegate
            {
                AppContext.AppLoger.log.Debug("[] close toast");
                // The flag is set before the null check, so a close request is recorded even when
                // no toast exists yet.
                IsToastClosed = true;
                if (mToast != null)
                {
                    mToast.CloseToast();
                }
            }));
        }

        #region OutprocForm show message

        /// <summary>
        /// Each delegate type matches one overload's signature, so Invoke binds the method group to
        /// the right ShowMessage overload.
        /// </summary>
        public delegate DialogResult DelegateShowMessage(string Msg, MessageBoxButtons btn);
        public delegate DialogResult DelegateShowMessage1(string Msg, bool b, MessageBoxButtons btn);
        public delegate DialogResult DelegateShowMessage3(string Msg, string LinkMsg, MessageBoxButtons btn);
        private delegate DialogResult DelegateShowMessage2(string Msg, MessageBoxButtons btn,string str_Cancel,string str_Yes);


        /// <summary>
        /// Off the UI thread, Invoke runs this same overload on the panel's thread and returns the
        /// result boxed as object, which the cast unboxes. On the UI thread the box is shown
        /// modally, owned by the panel.
        /// </summary>
        public DialogResult ShowMessage(string Msg, MessageBoxButtons btn)
        {
            DialogResult dialogResult = System.Windows.Forms.DialogResult.None;

            if (this.InvokeRequired)
            {
                dialogResult = (DialogResult)this.Invoke(new DelegateShowMessage(ShowMessage), new object[] { Msg, btn });
            }
            else
            {
                FormMessageBoxEx messageBox = new FormMessageBoxEx(Msg, btn);
                messageBox.Location = this.PointToScreen(System.Drawing.Point.Empty);
                messageBox.Size = new System.Drawing.Size(this.Width, this.Height);
                messageBox.ShowDialog(this);
               
                dialogResult = messageBox.DialogResult;
                // A form shown with ShowDialog is hidden rather than disposed when it closes, so
                // the result is read first and the form is then disposed here.
                messageBox.Dispose();
            }

            return dialogResult;
        }

        /// <summary>
        /// Same marshal-then-show pattern as the two-argument overload, with an extra link text
        /// passed to the box.
        /// </summary>
        public DialogResult ShowMessage(string Msg, string LinkMsg, MessageBoxButtons btn)
        {
            DialogResult dialogResult = System.Windows.Forms.DialogResult.None;

            if (this.InvokeRequired)
            {
                dialogResult = (DialogResult)this.Invoke(new DelegateShowMessage3(ShowMessage), new object[] { Msg, LinkMsg, btn });
            }
            else
            {
                FormMessageBoxEx messageBox = new FormMessageBoxEx(Msg,LinkMsg, btn);
                messageBox.Location = this.PointToScreen(System.Drawing.Point.Empty);
                messageBox.Size = new System.Drawing.Size(this.Width, this.Height);
                messageBox.ShowDialog(this);

                dialogResult = messageBox.DialogResult;
                messageBox.Dispose();
            }

            return dialogResult;
        }

        /// <summary>
        /// Has a separate name but follows the same pattern, passing the boolean straight through
        /// to the FormMessageBoxEx constructor.
        /// </summary>
        public DialogResult ShowMessage1(string Msg, bool b, MessageBoxButtons btn)
        {
            DialogResult dialogResult = System.Windows.Forms.DialogResult.None;

            if (this.InvokeRequired)
            {
                dialogResult = (DialogResult)this.Invoke(new DelegateShowMessage1(ShowMessage1), new object[] { Msg, b, btn });
            }
            else
            {
                FormMessageBoxEx messageBox = new FormMessageBoxEx(Msg,b, btn);
                messageBox.Location = this.PointToScreen(System.Drawing.Point.Empty);
                messageBox.Size = new System.Drawing.Size(this.Width, this.Height);
                messageBox.ShowDialog(this);

                dialogResult = messageBox.DialogResult;
                messageBox.Dispose();
            }

            return dialogResult;
        }

        /// <summary>
        /// Passes custom captions for the cancel and yes buttons; its delegate type is private
        /// because only this overload uses it.
        /// </summary>
        public DialogResult ShowMessage(string Msg, MessageBoxButtons btn, string str_Cancel, string str_Yes)
        {
            DialogResult dialogResult = System.Windows.Forms.DialogResult.None;

            if (this.InvokeRequired)
            {
                dialogResult = (DialogResult)this.Invoke(new DelegateShowMessage2(ShowMessage), new object[] { Msg, btn, str_Cancel, str_Yes });
            }
            else
            {
                FormMessageBoxEx messageBox = new FormMessageBoxEx(Msg, btn,str_Cancel, str_Yes);
                messageBox.Location = this.PointToScreen(System.Drawing.Point.Empty);
                messageBox.Size = new System.Drawing.Size(this.Width, this.Height);
                messageBox.ShowDialog(this);

                dialogResult = messageBox.DialogResult;
                messageBox.Dispose();
            }

            return dialogResult;
        }
        #endregion
    }
}
