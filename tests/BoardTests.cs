/*
 * Runs the BLL against the database stub that the StandIn fixture starts once for this class,
 * posting, listing, reading, replying to and deleting messages, checking logins and validating
 * input.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Message.BLL;
using Message.DBUtility;
using Message.Model;
using Xunit;

namespace Message.Tests
{
    public class BoardTests : IClassFixture<StandIn>
    {
        private readonly message board = new message();

        /// <summary>
        /// Saves a message and finds it in the full list; callers add a Guid to the text so that
        /// Single matches exactly one row.
        /// </summary>
        private messageInfo Post(string user, string text)
        {
            Assert.True(board.SetMessage(new messageInfo { MessageUser = user, MessageBody = text }));
            return board.GetMessages().Single(m => m.MessageBody == text);
        }

        [Fact]
        public void PostedMessagesShowNewestFirstWithoutReply()
        {
            messageInfo older = Post("tom", "an older message " + Guid.NewGuid());
            string chinese = "你好，这是一条新的留言 " + Guid.NewGuid();
            messageInfo newer = Post("李雷", chinese);

            messageInfo[] all = board.GetMessages();
            // The newer post must come earlier in the list.
            Assert.True(Array.FindIndex(all, m => m.Id == newer.Id) < Array.FindIndex(all, m => m.Id == older.Id));
            Assert.Equal("李雷", newer.MessageUser);
            Assert.Equal(chinese, newer.MessageBody);
            Assert.Null(newer.AnswerMessage);
        }

        [Fact]
        public void ReplyShowsUnderItsMessageUntilTheMessageIsDeleted()
        {
            messageInfo posted = Post("tom", "please answer me " + Guid.NewGuid());
            // After two replies to one message, the list shows only the later one, with AnswerId
            // equal to the message's id.
            board.ReaplyMessage(posted.Id, "a first answer");
            board.ReaplyMessage(posted.Id, "谢谢你的留言");
            messageInfo replied = board.GetMessages().Single(m => m.Id == posted.Id);
            Assert.Equal("谢谢你的留言", replied.AnswerMessage);
            Assert.Equal(posted.Id, replied.AnswerId);

            board.DelMessage(posted.Id);
            Assert.DoesNotContain(board.GetMessages(), m => m.Id == posted.Id);
            // Answers are keyed by the message id, so an empty result here shows that the delete
            // also removed them.
            SqlParameter id = new SqlParameter("@id", posted.Id);
            using (SqlDataReader answers = SQLHelper.ExecuteReader(SQLHelper.Conn, CommandType.Text, "select id from answer where id=@id", id))
            {
                Assert.False(answers.Read());
            }
        }

        [Fact]
        public void GetMessageReadsOneMessageAndNullForAnUnknownId()
        {
            messageInfo posted = Post("tom", "read me alone " + Guid.NewGuid());
            Assert.Equal(posted.MessageBody, board.GetMessage(posted.Id).MessageBody);
            // This relies on no stored message having id int.MaxValue.
            Assert.Null(board.GetMessage(int.MaxValue));
        }

        [Fact]
        public void AdminLogsInOnlyWithItsPassword()
        {
            // Expects the loaded message.sql to give an admin user whose password and privilege
            // are both admin.
            UserInfo admin = new user().GetUser("admin", "admin");
            Assert.Equal("admin", admin.Username);
            Assert.Equal("admin", admin.Privilege);
            Assert.Null(new user().GetUser("admin", "wrong"));
        }

        [Fact]
        public void CheckInputRefusesEmptyAndShortText()
        {
            // "too short" has 9 characters and is refused, while the 16-character "just long
            // enough" passes.
            Assert.Equal("请输入你的留言", board.CheckInput("tom", null));
            Assert.Equal("请输入你的留言", board.CheckInput("tom", ""));
            Assert.Equal("输入的文字太少", board.CheckInput("tom", "too short"));
            Assert.Null(board.CheckInput("tom", "just long enough"));
        }
    }
}
