// Stand-in for Ookii.Dialogs.WinForms.VistaOpenFileDialog (package not served): only the members
// the teacher app calls, handing on to the WinForms OpenFileDialog.
using System.Windows.Forms;

namespace Ookii.Dialogs.WinForms
{
    public class VistaOpenFileDialog
    {
        public string Filter { get; set; }

        public string FileName { get; set; }

        public DialogResult ShowDialog()
        {
            using (var dialog = new OpenFileDialog { Filter = Filter, FileName = FileName })
            {
                var result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                    FileName = dialog.FileName;
                return result;
            }
        }
    }
}
