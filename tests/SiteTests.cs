/*
 * Starts the whole site for each test and loads the board page. It checks the master page's title
 * and heading, posts a message through the page's own form and looks for it in the returned page.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Message.Tests
{
    /// <summary>
    /// Starts the site through ./start, as the README does, and stops it after.
    /// </summary>
    public class SiteTests : IDisposable
    {
        private const string Board = "http://127.0.0.1:8080/Default.aspx";
        private readonly Process site = StandIn.Start("sh", "start");

        [Fact]
        public void BoardPageHasTheMasterPageAndShowsAMessagePostedThroughItsForm()
        {
            // Blocks until something accepts connections on both ports; the board itself is served
            // on 8080.
            StandIn.WaitFor(9000);
            StandIn.WaitFor(8080);
            WebClient browser = new WebClient { Encoding = Encoding.UTF8 };
            string page = browser.DownloadString(Board);
            Assert.Matches(@"<title>\s*Welcome To The Message Board\s*</title>", page);
            Assert.Contains("<h1>Message Board</h1>", page);

            NameValueCollection form = new NameValueCollection();
            // Copies each hidden input, such as the view state, so the server accepts the form as
            // a postback.
            foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                form.Add(hidden.Groups[1].Value, hidden.Groups[2].Value);
            }
            string text = "posted through the page " + Guid.NewGuid();
            // The names carry the ctl00 and place1 prefixes of the master page; sending the post
            // button's name raises post_Click.
            form.Add("ctl00$place1$username", "tom");
            form.Add("ctl00$place1$content", text);
            form.Add("ctl00$place1$post", "Post");
            Assert.Contains(text, Encoding.UTF8.GetString(browser.UploadValues(Board, form)));
        }

        public void Dispose()
        {
            // Kills the started sh process by id, then waits for it to exit.
            StandIn.Start("kill", site.Id.ToString()).WaitForExit();
            site.WaitForExit();
        }
    }
}
