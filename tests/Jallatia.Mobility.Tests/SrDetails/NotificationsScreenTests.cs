/*
 * Tests the notifications screen driven through the stubbed phone against a seeded server, reached
 * either from the side menu or from one SR's details. From the menu, notifications are grouped
 * into type tabs and each message is followed by its SR number; from the details, only that SR's
 * messages are shown and there are no tabs. Each opening fetches the list from the server and
 * stores it, so when the server is unreachable or offline the screen still shows the list it last
 * received. Messages reads the shown rows back as message text without the leading part.
 */
using System.Linq;
using Android.Widget;
using AndroidStub;
using Xunit;
using static Jallatia.Mobility.Tests.Screens.OnPhone;
using static Jallatia.Mobility.Tests.SrDetails.SrDetailsScreenTests;

namespace Jallatia.Mobility.Tests.SrDetails
{
    // The notifications screen (PushNotificationsActivity): all from the side menu, one SR's from its details.
    public class NotificationsScreenTests
    {
        /// <summary>
        /// Three notifications of different types: two for SR 501, one for SR 502, with rank values
        /// set on each.
        /// </summary>
        static readonly object[] Sent =
        {
            new { userId = 1, srId = 501, sent = "-1d 09:00", message = "SR501 is yours.", type = "Assignment", rank = 1 },
            new { userId = 1, srId = 501, sent = "-2d 09:00", message = "Send your time.", type = "Other", rank = 99 },
            new { userId = 1, srId = 502, sent = "-3d 09:00", message = "Window moved.", type = "Schedule", rank = 2 },
        };

        /// <summary>
        /// Starts with SR 501 today and SR 502 tomorrow, and passes the notifications through to
        /// the seed.
        /// </summary>
        static Esp StartWith(object[] notifications) => Start(Seed(new[] { Sr(501), Sr(502, start: "+1d 00:00") }, notifications));

        /// <summary>
        /// Keeps the text after the first " - " of each row; the limit of 2 keeps any later " - "
        /// inside the message.
        /// </summary>
        static string[] Messages() => Phone.Views(Phone.Find("notificationsList")).OfType<TextView>().Select(t => t.Text.Split(" - ", 2)[1]).ToArray();

        /// <summary>
        /// Taps row 3 of the side menu, which this file uses to open the notifications screen.
        /// </summary>
        static void OpenFromMenu() => Phone.Item("left_drawer", 3);

        [Fact]
        public void FromTheSideMenu_AllAreGroupedInTabsByType()
        {
            using var esp = StartWith(Sent);

            OpenFromMenu();
            // The bracketed tab is the one showing, and the list below it holds only the
            // Other-type message.
            Assert.Equal("All | Assignment | Schedule | [Other]", Phone.Shown(Phone.Views(Phone.Find("notificationTypesContainer")).Last()));
            Assert.Equal(new[] { "Send your time. (SR501)" }, Messages());
            Phone.Click("All");

            Assert.Equal(new[] { "SR501 is yours.", "Send your time. (SR501)", "Window moved. (SR502)" }, Messages());
        }

        [Fact]
        public void FromTheSrDetails_OnlyThatSrsAreShownWithoutTabs()
        {
            using var esp = StartWith(Sent);
            Phone.Item("listView", 0);

            Phone.Click("pushNotificationsButton");

            Assert.Equal("SR501 Notifications", Phone.Top.ActionBar.Title);
            Assert.Null(Phone.Find("notificationTypesContainer"));
            // Opened from SR 501, the messages carry no "(SR…)" suffix and SR 502's message is
            // left out.
            Assert.Equal(new[] { "SR501 is yours.", "Send your time." }, Messages());
        }

        [Fact]
        public void Offline_TheListLastReceivedIsShownFromTheDatabase()
        {
            using var esp = StartWith(Sent);
            OpenFromMenu();
            // Reopening after the server drops the first notification stores the shortened list.
            esp.State.notifications.RemoveAt(0);
            OpenFromMenu();

            // With the network off and the server list emptied, only the stored two-item list can
            // fill the All tab.
            Phone.Network(false);
            esp.State.notifications.Clear();
            OpenFromMenu();
            Phone.Click("All");

            Assert.Equal(new[] { "Send your time. (SR501)", "Window moved. (SR502)" }, Messages());
        }

        [Fact]
        public void ServerFailing_TheListLastReceivedStaysForTheTabs()
        {
            using var esp = StartWith(Sent);
            OpenFromMenu();

            // With the server stopped, the reopen fails with an error toast, and the All tab still
            // shows the full list from the first visit.
            esp.Server.Stop();
            OpenFromMenu();
            Assert.Equal("An error occurred communicating with the server. Please try again.", Phone.Toasts.Last());
            Phone.Click("All");

            Assert.Equal(new[] { "SR501 is yours.", "Send your time. (SR501)", "Window moved. (SR502)" }, Messages());
        }

        [Fact]
        public void None_SaysSo()
        {
            using var esp = StartWith(new object[0]);

            OpenFromMenu();

            // An empty server list gives a toast instead of rows.
            Assert.Equal("No notifications have been received", Phone.Toasts.Last());
            Assert.Empty(Messages());
        }
    }
}
