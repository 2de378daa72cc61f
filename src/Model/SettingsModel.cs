/*
 * Keeps the print settings as user-scoped application settings with defaults, shows each stored
 * font name as a WPF FontFamily, and tracks whether any value changed. SettingsModelBuilder makes
 * a new SettingsModel on each call, so each instance reads the stored values on its own. Changes
 * reach storage only when Save, inherited from ApplicationSettingsBase, is called. Modified is set
 * only from the setting-changing hook and is never reset, so once true it stays true for that
 * instance.
 */
using System.Configuration;
using System.Windows.Media;

namespace CertifSpec.Model
{
    public static class SettingsModelBuilder
    {
        /// <summary>
        /// Each call reads the stored settings anew.
        /// </summary>
        public static ISettingsModel GetNewSettings()
        {
            // Each instance holds its own values, so unsaved edits on one instance are not seen by
            // another.
            return new SettingsModel();
        }
    }

    /// <summary>
    /// User-scoped application settings; the fonts are stored by their family names.
    /// </summary>
    public class SettingsModel : ApplicationSettingsBase, ISettingsModel
    {
        [UserScopedSetting, DefaultSettingValue("УДОСТОВЕРЕНИЕ")]
        public string Caption { get { return (string)this["Caption"]; } set { this["Caption"] = value; } }

        /// <summary>
        /// Whole millimetres; DocPDF turns them into points before placing text.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("20")]
        public int FTop { get { return (int)this["FTop"]; } set { this["FTop"] = value; } }

        [UserScopedSetting, DefaultSettingValue("20")]
        public int FLeft { get { return (int)this["FLeft"]; } set { this["FLeft"] = value; } }

        [UserScopedSetting, DefaultSettingValue("20")]
        public int BTop { get { return (int)this["BTop"]; } set { this["BTop"] = value; } }

        [UserScopedSetting, DefaultSettingValue("20")]
        public int BLeft { get { return (int)this["BLeft"]; } set { this["BLeft"] = value; } }

        [UserScopedSetting, DefaultSettingValue("18")]
        public double FntTitleSize { get { return (double)this["FntTitleSize"]; } set { this["FntTitleSize"] = value; } }

        [UserScopedSetting, DefaultSettingValue("12")]
        public double FntTextSize { get { return (double)this["FntTextSize"]; } set { this["FntTextSize"] = value; } }

        [UserScopedSetting, DefaultSettingValue("12")]
        public double FntDataSize { get { return (double)this["FntDataSize"]; } set { this["FntDataSize"] = value; } }

        /// <summary>
        /// The family name string is what is stored; FntTitle wraps it as a FontFamily.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Times New Roman")]
        public string FntTitleName { get { return (string)this["FntTitleName"]; } set { this["FntTitleName"] = value; } }

        [UserScopedSetting, DefaultSettingValue("Times New Roman")]
        public string FntTextName { get { return (string)this["FntTextName"]; } set { this["FntTextName"] = value; } }

        [UserScopedSetting, DefaultSettingValue("Times New Roman")]
        public string FntDataName { get { return (string)this["FntDataName"]; } set { this["FntDataName"] = value; } }

        /// <summary>
        /// Each read builds a new FontFamily from the stored name, and each write keeps only its
        /// Source, so the change hook sees a name string, not a FontFamily.
        /// </summary>
        public FontFamily FntTitle { get { return new FontFamily(this.FntTitleName); } set { this.FntTitleName = value.Source; } }
        public FontFamily FntText { get { return new FontFamily(this.FntTextName); } set { this.FntTextName = value.Source; } }
        public FontFamily FntData { get { return new FontFamily(this.FntDataName); } set { this.FntDataName = value.Source; } }

        public bool Modified { get; private set; }

        protected override void OnSettingChanging(object sender, SettingChangingEventArgs e)
        {
            base.OnSettingChanging(sender, e);
            // A font chosen again under the same name is no change.
            this.Modified |= !Equals(this[e.SettingName], e.NewValue);
        }
    }
}
