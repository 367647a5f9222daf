// Stand-in for the Helpshift support SDK (Helpshift.HelpshiftSdk): logs what it is given and what
// it is asked to show. With no support server there is no conversation, so no unread message.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Helpshift
{
	public class HelpshiftSdk
	{
		static HelpshiftSdk _instance;

		public static HelpshiftSdk getInstance()
		{
			return _instance ?? (_instance = new HelpshiftSdk());
		}

		public void install() { NLog.Log.Debug("Helpshift installed"); }

		public void registerForPush(string senderId) { NLog.Log.Debug("Helpshift push sender: " + senderId); }

		public void setUserIdentifier(string userId) { NLog.Log.Debug("Helpshift user: " + userId); }

		public void updateMetaData(Dictionary<string, object> metaData)
		{
			NLog.Log.Debug("Helpshift metadata: " + string.Join(", ", metaData.Select(pair => pair.Key + "=" + Describe(pair.Value))));
		}

		public void showFAQs() { NLog.Log.Debug("Helpshift FAQs requested"); }

		public void showConversation() { NLog.Log.Debug("Helpshift conversation requested"); }

		public int getNotificationCount(bool isAsync) { return 0; }

		public void onApplicationQuit() { NLog.Log.Debug("Helpshift closed"); }

		static string Describe(object value)
		{
			return value is IEnumerable list && !(value is string) ? "[" + string.Join(", ", list.Cast<object>()) + "]" : value + "";
		}
	}
}
