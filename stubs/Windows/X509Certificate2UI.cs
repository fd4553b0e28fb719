// Stands in, where the library is not built for Windows, for the Windows certificate selection
// dialog System.Security.Cryptography.X509Certificates.X509Certificate2UI.SelectFromCollection
// (Mono throws NotImplementedException for it): a plain WinForms list of the given certificates
// with OK and Cancel, answering the chosen ones (none when cancelled). It is in the global
// namespace, so the callers' unchanged lines (Helpers/DigSigHelper.cs, calneLio/CertClass.cs)
// find it before the framework type that their using directives name.
using System;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

internal static class X509Certificate2UI
{
    public static X509Certificate2Collection SelectFromCollection(X509Certificate2Collection certificates, string title,
        string message, X509SelectionFlag selectionFlag)
    {
        return SelectFromCollection(certificates, title, message, selectionFlag, IntPtr.Zero);
    }

    public static X509Certificate2Collection SelectFromCollection(X509Certificate2Collection certificates, string title,
        string message, X509SelectionFlag selectionFlag, IntPtr hwndParent)
    {
        var list = new ListView
        {
            Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false,
            MultiSelect = selectionFlag == X509SelectionFlag.MultiSelection
        };
        list.Columns.Add("Issued to", 200);
        list.Columns.Add("Issued by", 200);
        list.Columns.Add("Expiration date", 110);
        foreach (X509Certificate2 certificate in certificates)
            list.Items.Add(new ListViewItem(new[] { certificate.GetNameInfo(X509NameType.SimpleName, false),
                certificate.GetNameInfo(X509NameType.SimpleName, true), certificate.NotAfter.ToShortDateString() }) { Tag = certificate });
        if (list.Items.Count > 0)
            list.Items[0].Selected = true;

        var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
        var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
        buttons.Controls.AddRange(new Control[] { cancel, ok });

        using (var form = new Form
        {
            Text = title, ClientSize = new Size(520, 300), StartPosition = FormStartPosition.CenterScreen,
            MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, AcceptButton = ok, CancelButton = cancel
        })
        {
            form.Controls.Add(list);
            form.Controls.Add(new Label { Text = message, Dock = DockStyle.Top, Height = 40, Padding = new Padding(6) });
            form.Controls.Add(buttons);
            Control owner = Control.FromHandle(hwndParent);
            DialogResult result = owner != null ? form.ShowDialog(owner) : form.ShowDialog();

            var chosen = new X509Certificate2Collection();
            if (result == DialogResult.OK)
                chosen.AddRange(list.SelectedItems.Cast<ListViewItem>().Select(item => (X509Certificate2)item.Tag).ToArray());
            return chosen;
        }
    }
}
