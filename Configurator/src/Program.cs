/*
 * Serves as the entry point: it loads the stored configuration, repairs missing or unusable NUnit
 * paths by searching the registry if the user agrees, then shows ConfigurationForm and saves only
 * when the user presses Save. A missing NUnit installation gets its own message box, and any other
 * exception is shown through ExceptionMessageBox.
 */
using System;
using System.Windows.Forms;

namespace NUnitStarter
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Application.EnableVisualStyles();

                Configuration configuration = new Configuration();
                // If the user answers No, the form opens with whatever settings were loaded.
                if (configuration.State != Configuration.ConfigurationState.OK)
                {
                    DialogResult dialogResult = MessageBox.Show(Constants.TextInvalidOrMissingConfigurationFile, Constants.ProductName, MessageBoxButtons.YesNo);
                    if (dialogResult == DialogResult.Yes)
                    {
                        NUnitExecutables executables11 = configuration.Settings.NET11;
                        // Each runtime is located separately, and a set that is already Configured
                        // is kept. A locator that finds nothing throws NUnitNotInstalledException,
                        // which skips the remaining steps, including the CLR 2.0 lookup.
                        if (executables11 == null || !executables11.Configured)
                        {
                            NUnitLocator nUnitLocator11 = new NUnitLocator(Constants.CLR_1_1_Version);
                            configuration.Settings.NET11 = nUnitLocator11.NUnitExecutables;
                        }
                        NUnitExecutables executables20 = configuration.Settings.NET20;
                        if (executables20 == null || !executables20.Configured)
                        {
                            NUnitLocator nUnitLocator20 = new NUnitLocator(Constants.CLR_2_0_Version);
                            configuration.Settings.NET20 = nUnitLocator20.NUnitExecutables;
                        }
                        // Throws only when neither runtime has a usable set; one configured
                        // runtime is enough to continue.
                        if (!configuration.Settings.NET11.Configured && !configuration.Settings.NET20.Configured)
                        {
                            throw new NUnitNotInstalledException();
                        }
                    }
                }

                ConfigurationForm configform = new ConfigurationForm();
                configform.Settings = configuration.Settings;
                // OK comes from the Save button's DialogResult. Cancel leaves the stored
                // configuration untouched.
                if (configform.ShowDialog() == DialogResult.OK)
                {
                    configuration.Settings = configform.Settings;
                    configuration.SaveSettings();
                }
            }
            catch (NUnitNotInstalledException)
            {
                NUnitNotInstalledMessageBox.Show();
            }
            catch (Exception ex)
            {
                ExceptionMessageBox.Show(ex);
            }
        }
    }
}
