// Stands in for the Helpshift help-desk plug-in (namespaces Helpshift and Helpshift.Campaigns).
// The help desk is a remote service and is not rebuilt: the stand-in accepts the calls and logs them.
using System.Collections.Generic;

namespace Helpshift
{
    public class HelpshiftSdk
    {
        private static HelpshiftSdk instance;

        public static HelpshiftSdk getInstance()
        {
            if (instance == null)
            {
                instance = new HelpshiftSdk();
            }
            return instance;
        }

        public void install(string apiKey, string domainName, string appId, Dictionary<string, object> config)
        {
            PluginLog.Call("Helpshift", "install domain=" + domainName + " appId=" + appId);
        }

        public void registerDelegates()
        {
            PluginLog.Call("Helpshift", "registerDelegates");
        }

        /// <summary>
        /// Nothing is ever sent back here, while the Helpshift SDK answers with the count through
        /// the delegates it registered.
        /// </summary>
        public void requestUnreadMessagesCount(bool isAsync)
        {
            PluginLog.Call("Helpshift", "requestUnreadMessagesCount");
        }

        public void registerDeviceToken(string deviceToken)
        {
            PluginLog.Call("Helpshift", "registerDeviceToken " + deviceToken);
        }

        public void setUserIdentifier(string identifier)
        {
            PluginLog.Call("Helpshift", "setUserIdentifier " + identifier);
        }

        public void setNameAndEmail(string userName, string email)
        {
            PluginLog.Call("Helpshift", "setNameAndEmail " + userName);
        }

        public void updateMetaData(Dictionary<string, object> metaData)
        {
            PluginLog.Call("Helpshift", "updateMetaData");
        }

        public void showFAQs(Dictionary<string, object> configMap)
        {
            PluginLog.Call("Helpshift", "showFAQs");
        }

        public void showSingleFAQ(string questionPublishId, Dictionary<string, object> configMap)
        {
            PluginLog.Call("Helpshift", "showSingleFAQ " + questionPublishId);
        }

        public void showConversation(Dictionary<string, object> configMap)
        {
            PluginLog.Call("Helpshift", "showConversation");
        }

        public void onApplicationQuit()
        {
            PluginLog.Call("Helpshift", "onApplicationQuit");
        }
    }
}

namespace Helpshift.Campaigns
{
    public class HelpshiftCampaigns
    {
    }
}
