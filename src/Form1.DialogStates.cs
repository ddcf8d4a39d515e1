/*
 * Helper classes nested in Form1 for list updates and dialog closing. ListItemAdder2 appends its
 * stored item to the owner form's ItemList. Each dialog-state class pairs a dialog form with its
 * owner Form1. When that dialog closes, the class drops the form reference and sets the owner's
 * Enabled to true.
 */
using System.Windows.Forms;


namespace NSFtoMBOX
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private partial class ListItemAdder2
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void AddListItem()
            {
                // owner must be set before this runs, or the call throws NullReferenceException.
                owner.ItemList.Items.Add(listItem);
            }
        }

        private class ConvertDialogState
        {
            public AboutBox.AboutForm abForm;
            public Form1 owner;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ConvertDialogState()
            {
            }

            /// <summary>
            /// Matches FormClosedEventHandler so it can be attached to the About form's FormClosed
            /// event. It ignores the sender and arguments.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void OnAboutFormClosed(object o, System.Windows.Forms.FormClosedEventArgs arg)
            {
                // Clearing the reference first leaves the state holding no closed form by the time
                // owner takes input again.
                abForm = null;
                owner.Enabled = true;
            }
        }

        private class ActivationDialogState
        {
            public NSFtoMBOX.ActivationForm abForm;
            public Form1 owner;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ActivationDialogState()
            {
            }

            /// <summary>
            /// Same close handling as ConvertDialogState, but for an ActivationForm.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void OnActivationFormClosed(object o, System.Windows.Forms.FormClosedEventArgs arg)
            {
                abForm = null;
                owner.Enabled = true;
            }
        }

        private class ActivationRefreshState
        {
            public NSFtoMBOX.ActivationForm abForm;
            public Form1 owner;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ActivationRefreshState()
            {
            }

            /// <summary>
            /// Identical to ActivationDialogState's handler, but it lives in its own type with
            /// separate abForm and owner fields.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void OnActivationFormClosed(object o, System.Windows.Forms.FormClosedEventArgs arg)
            {
                abForm = null;
                owner.Enabled = true;
            }
        }
    }
}
