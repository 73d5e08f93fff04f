/*
 * Tracks the MDI children of one shell form through a static instance set by Initialize; Current
 * is null until then, and a second call replaces it. Forms added with AddMdi are kept alive,
 * because a user close only hides them. Forms added with AddMdiDisposable are closed and disposed
 * on Hide. For both kinds, the Disposed handler removes the hooks. The generic helpers find
 * children by type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TelveRel.Winforms
{
    public class WindowManager
    {
        private static WindowManager _instance;


        public static void Initialize(Form shell)
        {
            _instance = new WindowManager(shell);

        }

        public static WindowManager Current => _instance;

        private List<Form> _disposables = new List<Form>();
        private readonly Form _shell;

        private WindowManager(Form shell)
        {
            _shell = shell;
        }

        public Form Shell => _shell;

        public bool IsMdiChild<T>()
        {
            return _shell.MdiChildren.OfType<T>().Any();
        }

        private Form FirstChildOf<T>()
        {
            // First throws InvalidOperationException when no child of T exists, so Show<T>,
            // Hide<T> and ToggleVisible<T> need one; GetMdi<T> returns null instead.
            return _shell.MdiChildren.OfType<T>().First() as Form;
        }

        public void Show<T>()
        {
            Show(this.FirstChildOf<T>());
        }

        public void Hide<T>()
        {
            Hide(this.FirstChildOf<T>());
        }

        public void ToggleVisible<T>()
        {
            this.ToggleVisible(this.FirstChildOf<T>());
        }

        public void Show(Form mdiForm)
        {
            mdiForm.Show();
            // Activate brings the child to the front, so showing a form that is already visible
            // also focuses it.
            mdiForm.Activate();
        }

        public void Hide(Form mdiForm)
        {
            // Membership in _disposables decides whether hiding ends the form's life or keeps it
            // for reuse.
            if (_disposables.Contains(mdiForm))
            {
                mdiForm.Close();
                mdiForm.Dispose();
            }
            else
            {
                mdiForm.Hide();
            }

        }

        public void ToggleVisible(Form mdiForm)
        {
            if (!mdiForm.Visible)
            {
                Show(mdiForm);
            }
            else
            {
                Hide(mdiForm);
            }
        }

        /// <summary>
        /// A form already parented to the shell is ignored. Its user close is cancelled and turned
        /// into Hide, so it lives until disposed or the shell closes.
        /// </summary>
        public void AddMdi(Form mdiForm, bool showNow = false)
        {
            if (_shell.MdiChildren.Contains(mdiForm))
                return;

            mdiForm.MdiParent = _shell;
            mdiForm.FormClosing += MdiForm_FormClosing;
            mdiForm.Disposed += MdiForm_Disposed;

            if (showNow)
            {
                Show(mdiForm);
            }
        }

        private void MdiForm_Disposed(object sender, EventArgs e)
        {
            var form = (Form)sender;
            // Unhooking both handlers and leaving the list stops the manager from holding disposed
            // forms. Remove does nothing for forms added with AddMdi.
            form.FormClosing -= MdiForm_FormClosing;
            form.Disposed -= MdiForm_Disposed;
            this._disposables.Remove(form);
        }

        private void MdiForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            var form = (Form)sender;
            // A close other than an application exit or the shell closing is cancelled and hides
            // the form; those two go through, so the shell and the application can close.
            if (e.CloseReason != CloseReason.ApplicationExitCall && e.CloseReason != CloseReason.MdiFormClosing)
            {
                e.Cancel = true;
                Hide(form);
            }
        }

        public void AddMdiDisposable(Form mdiForm, bool showNow = false)
        {

            // Unlike AddMdi, no FormClosing handler is attached, so a user close goes through
            // normally and the Disposed handler then drops the form from the list.
            if (_shell.MdiChildren.Contains(mdiForm))
                return;

            mdiForm.MdiParent = _shell;
            mdiForm.Disposed += MdiForm_Disposed;
            _disposables.Add(mdiForm);

            if (showNow)
            {
                Show(mdiForm);
            }
        }

        public Form GetMdi<T>()
        {
            return _shell.MdiChildren.FirstOrDefault(child => child is T);
        }

        public IEnumerable<T> MdiOfType<T>()
        {
            // MdiChildren is read at call time, and OfType filters lazily as the result is
            // enumerated.
            return _shell.MdiChildren.OfType<T>();
        }
    }
}
