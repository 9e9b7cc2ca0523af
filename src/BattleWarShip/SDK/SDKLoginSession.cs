/*
 * Holds one login session's order id, token, token secret, refresh token, fetch time and user id,
 * and converts them to and from a flat JSON object. The json constructor reads each known key only
 * if it is present. GetSessionJson writes all six keys back under the same names, so its output
 * rebuilds an equal session. Parse errors never reach the caller: they are logged, and the object
 * keeps the fields read before the failure.
 */
namespace BattleWarShip.SDK
{
    using LitJson;
    using System;
    using System.Collections;

    public class SDKLoginSession
    {
        /// <summary>
        /// Stays 0 when getUserId is absent, null, empty or not a whole number.
        /// </summary>
        private long _UserId;
        /// <summary>
        /// String fields start empty rather than null, so GetSessionJson writes "" for any key the
        /// source json lacked.
        /// </summary>
        private string _getTime = string.Empty;
        private string _orderId = string.Empty;
        private string _refresh_Token = string.Empty;
        private string _token = string.Empty;
        private string _tokenSecret = string.Empty;

        public SDKLoginSession()
        {
        }

        public SDKLoginSession(string json)
        {
            try
            {
                GameDebug.Log("SDKLoginSession : parsing session json");
                JsonData data = JsonMapper.ToObject(json);
                // Each key is tested through the IDictionary view before it is read, so a missing
                // key leaves its field at the default.
                IDictionary dict = data;
                if (dict.Contains("orderId"))
                {
                    // A null value gives an empty string. A value that is not a JSON string makes
                    // the cast throw, which jumps to the catch and skips every later key.
                    this._orderId = data["orderId"] == null ? string.Empty : ((string) data["orderId"]);
                }
                if (dict.Contains("token"))
                {
                    this._token = data["token"] == null ? string.Empty : ((string) data["token"]);
                }
                // The key is spelled "tokenSectet" here and in GetSessionJson, so the two
                // spellings must change together or a saved secret is lost on reload.
                if (dict.Contains("tokenSectet"))
                {
                    this._tokenSecret = data["tokenSectet"] == null ? string.Empty : ((string) data["tokenSectet"]);
                }
                if (dict.Contains("refresh_token"))
                {
                    this._refresh_Token = data["refresh_token"] == null ? string.Empty : ((string) data["refresh_token"]);
                }
                if (dict.Contains("getTime"))
                {
                    this._getTime = data["getTime"] == null ? string.Empty : ((string) data["getTime"]);
                }
                if (dict.Contains("getUserId"))
                {
                    GameDebug.Log("SDKLoginSession getUserId : " + data["getUserId"]);
                    if ((data["getUserId"] == null) || string.IsNullOrEmpty(data["getUserId"].ToString()))
                    {
                        this._UserId = 0L;
                    }
                    else
                    {
                        // The value is read through ToString, so 12345 and "12345" both give
                        // 12345, while "abc" makes TryParse fail and store 0.
                        long.TryParse(data["getUserId"].ToString(), out this._UserId);
                    }
                }
            }
            catch (Exception exception)
            {
                // Nothing is rethrown; the error also goes to GameFps.logPost when that instance
                // exists.
                GameDebug.Log("SDKLoginSession error  : " + exception.ToString());
                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("SDKLoginSession error  : " + exception.ToString());
                }
            }
        }

        public string GetSessionJson()
        {
            JsonData data = new JsonData();
            data["orderId"] = this.OrderId;
            data["token"] = this.Token;
            data["tokenSectet"] = this.TokenSecret;
            data["refresh_token"] = this.Refresh_Token;
            data["getTime"] = this.GetTime;
            // The user id is written as a string, and the constructor reads it back through
            // ToString and long.TryParse.
            data["getUserId"] = this.GetUserId.ToString();
            string str = string.Empty;
            str = JsonMapper.ToJson(data);
            return str;
        }

        public string GetTime
        {
            get
            {
                return this._getTime;
            }
            set
            {
                this._getTime = value;
            }
        }

        public long GetUserId
        {
            get
            {
                return this._UserId;
            }
            set
            {
                this._UserId = value;
            }
        }

        public string OrderId
        {
            get
            {
                return this._orderId;
            }
            set
            {
                this._orderId = value;
            }
        }

        public string Refresh_Token
        {
            get
            {
                return this._refresh_Token;
            }
            set
            {
                this._refresh_Token = value;
            }
        }

        public string Token
        {
            get
            {
                return this._token;
            }
            set
            {
                this._token = value;
            }
        }

        public string TokenSecret
        {
            get
            {
                return this._tokenSecret;
            }
            set
            {
                this._tokenSecret = value;
            }
        }
    }
}
