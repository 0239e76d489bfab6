/*
 * Lets the user pick a version to install. On load, CommonMethod.IsUpdate supplies the version
 * list and the installed version. Picking an item shows its description, and the button passes the
 * chosen version to StartUpdate along with the progress bar and percent label; for the first item
 * it passes every listed version.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace KzUpdate
{
    public partial class FrmUpdate : Form
    {
        private CommonMethod commonMethod = new CommonMethod();

        public FrmUpdate()
        {
            InitializeComponent();
        }

        private void FrmUpdate_Load(object sender, EventArgs e)
        {
            string currentVersion;
            cmbVersion.DataSource = commonMethod.IsUpdate(out currentVersion);
            lblCurrentVersion.Text = "当前版本：" + currentVersion;
        }

        private void cmbVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtDescribtion.Text = ((XmlNodeItem)cmbVersion.SelectedItem).Describtion;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            //全部：从最旧的版本依次升级到最新
            if (cmbVersion.SelectedIndex == 0)
            {
                var list = (List<XmlNodeItem>)cmbVersion.DataSource;
                // The list is newest first after the All item at index 0, so counting down from
                // Count-1 to 1 applies the oldest first: with four items, indexes 3, 2, then 1.
                for (int i = list.Count - 1; i > 0; i--)
                    commonMethod.StartUpdate(list[i], progressBar, lblPercent);
            }
            else
                commonMethod.StartUpdate((XmlNodeItem)cmbVersion.SelectedItem, progressBar, lblPercent);
        }
    }
}
