/*
 * Shows a dialog with two tab pages, one per runtime, each holding an NUnitExecutablesUserControl,
 * and moves a Settings object in and out of those controls. The caller assigns Settings before
 * showing the dialog, may set ShowForCurrentRuntimeOnly, and reads Settings back after the Save
 * button closes the dialog with DialogResult.OK. When the flag is set, OnLoad removes every tab
 * page except the one for the running CLR.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NUnitStarter
{
    internal partial class ConfigurationForm : Form
    {
        public ConfigurationForm()
        {
            InitializeComponent();

            // Padding, visual-style backgrounds and font-based auto scaling, with a 6x13 base font
            // cell, are applied in code after InitializeComponent has created the controls.
            m_tabPageCLR11.Padding = new Padding(3);
            m_tabPageCLR11.UseVisualStyleBackColor = true;
            m_tabPageCLR20.Padding = new Padding(3);
            m_tabPageCLR20.UseVisualStyleBackColor = true;
            m_buttonOK.UseVisualStyleBackColor = true;
            m_buttonCancel.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        /// <summary>
        /// The getter builds a new Settings from both controls on each call. The setter
        /// dereferences value, so assigning null throws NullReferenceException.
        /// </summary>
        public Settings Settings
        {
            get
            {
                Settings settings = new Settings();

                settings.NET11 = m_nUnitExecutables11.NUnitExecutables;
                settings.NET20 = m_nUnitExecutables20.NUnitExecutables;

                return settings;
            }
            set
            {
                m_nUnitExecutables11.NUnitExecutables = value.NET11;
                m_nUnitExecutables20.NUnitExecutables = value.NET20;
            }
        }
        
        /// <summary>
        /// Write-only, and read only in OnLoad, so it must be set before the form is shown.
        /// </summary>
        public bool ShowForCurrentRuntimeOnly
        {
            set {
                    m_bShowForCurrentRuntimeOnly = value; 
                }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (m_bShowForCurrentRuntimeOnly)
            {
                ShowTabPageForCurrentRuntimeOnly();
            }
        }

        private void ShowTabPageForCurrentRuntimeOnly()
        {
            TabPage tabPageForCurrentRuntime;

            // ToString(3) keeps major.minor.build; for example, 2.0.50727.42 becomes "2.0.50727"
            // before it is matched against the constants. Any other runtime throws
            // ClrNotSupportedException.
            switch (Environment.Version.ToString(3))
            {
                case Constants.CLR_1_1_String: tabPageForCurrentRuntime = m_tabPageCLR11;
                    break;
                case Constants.CLR_2_0_String: tabPageForCurrentRuntime = m_tabPageCLR20;
                    break;
                default: throw new ClrNotSupportedException(Environment.Version);
            }

            // Removing from TabPages while enumerating it would break the enumeration, so the
            // pages to drop are first copied into a separate list, minus the page to keep.
            ArrayList tabPageToRemove = new ArrayList(m_netTabControl.TabPages);
            tabPageToRemove.Remove(tabPageForCurrentRuntime);

            foreach (TabPage tabPage in tabPageToRemove)
            {
                m_netTabControl.TabPages.Remove(tabPage);
            }
        }

        private bool m_bShowForCurrentRuntimeOnly;
    }
}
