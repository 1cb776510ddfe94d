/*
 * Wraps a restart option together with its display labels, so the item shows as its label wherever
 * ToString is used and gives back the option through Action.
 */
using System;
using System.Windows.Forms;
using CYBEVIO.UtilityLibrary.WindowsControl.Utilities;

namespace CYBEVIO.TimeController.GUI
{
    public class ActionItem
    {
        private RestartOptions crntOptn;
        /// <summary>
        /// Labels are picked by fixed position, not by enum value; the switch reads indices 0
        /// through 5, so the array needs at least six entries.
        /// </summary>
        private string[] optionStr;

        
        /// <summary>
        /// Keeps the array reference as given, with no null or length check here.
        /// </summary>
        public ActionItem(RestartOptions option, string[] optionStr)
        {
            this.crntOptn = option;
            this.optionStr = optionStr;
        }

        public RestartOptions Action
        {
            get { return this.crntOptn; }
        }

        public override string ToString()
        {
            switch (this.crntOptn)
            {
                case RestartOptions.NothingOutLogonNoAction:
                    return optionStr[0];
                case RestartOptions.NothingOutLogonWarning:
                    return optionStr[5];
                case RestartOptions.ShutdownOnLogon:
                    return optionStr[1];
                case RestartOptions.RestartOutLogon:
                    return optionStr[4];
                case RestartOptions.LogoffOutLogon:
                    return optionStr[3];
                case RestartOptions.LogoffWarningOutLogon:
                    // These four options, and any value not listed, fall through to an empty
                    // label.
                    break;
                case RestartOptions.LogoutKillOutLogon:
                    break;
                case RestartOptions.KillOutLogon:
                    break;
                case RestartOptions.KillWarningOutLogon:
                    break;
                case RestartOptions.ShutdownWarningOutLogon:
                    return optionStr[2];
                    
                default:
                    break;

            }
            return "";
        }

    }
}
