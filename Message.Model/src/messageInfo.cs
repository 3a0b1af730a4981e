/*
 * Carries one message and its optional answer: the message's id, body, user and submit time, and
 * the answer's id, text and time. Each constructor fills fewer fields than the one before it.
 * Fields a constructor skips keep their defaults: null strings, zero ids and DateTime.MinValue.
 * After construction, only the body and the user can change.
 */
namespace Message.Model
{
    using System;

    public class messageInfo : IDisposable
    {
        private string _messagebody;
        private DateTime _submittime;
        private int _id;
        private string _messageuser;
        private string _answermessage;
        private DateTime _answertime;
        private int _answerid;

        public messageInfo()
        {
        }

        /// <summary>
        /// The parameter order differs from the field order, because answerid comes before
        /// answermessage.
        /// </summary>
        public messageInfo(int id, DateTime submittime, string messagebody, string messageuser, int answerid, string answermessage, DateTime answertime)
        {
            this._id = id;
            this._submittime = submittime;
            this._messagebody = messagebody;
            this._messageuser = messageuser;
            this._answermessage = answermessage;
            this._answertime = answertime;
            this._answerid = answerid;
        }

        /// <summary>
        /// For a message with no answer, AnswerMessage reads null, AnswerId 0 and AnswerTime
        /// DateTime.MinValue.
        /// </summary>
        public messageInfo(int id, DateTime submittime, string messagebody, string messageuser)
        {
            this._id = id;
            this._submittime = submittime;
            this._messagebody = messagebody;
            this._messageuser = messageuser;

        }

        /// <summary>
        /// With only an id and a body, SubmitTime reads DateTime.MinValue and MessageUser reads
        /// null until its setter is used.
        /// </summary>
        public messageInfo(int id, string messagebody)
        {
            this._id = id;
            this._messagebody = messagebody;
        }

        public string MessageBody
        {
            get
            {
                return this._messagebody;
            }
            set
            {
                this._messagebody = value;
            }
        }

        /// <summary>
        /// This has no setter, so the submit time can only come from a constructor, just as for Id
        /// and the three answer properties.
        /// </summary>
        public DateTime SubmitTime
        {
            get
            {
                return this._submittime;
            }
        }

        public int Id
        {
            get
            {
                return this._id;
            }
        }

        public string MessageUser
        {
            get
            {
                return this._messageuser;
            }
            set
            {
                this._messageuser = value;
            }
        }

        public string AnswerMessage
        {
            get
            {
                return this._answermessage;
            }
        }

        public DateTime AnswerTime
        {
            get
            {
                return this._answertime;
            }
        }

        public int AnswerId
        {
            get
            {
                return this._answerid;
            }
        }

        /// <summary>
        /// The body is empty, so disposing changes no state.
        /// </summary>
        public void Dispose()
        {
          
             
        }
    }
}
