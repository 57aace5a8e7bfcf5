// Stand-in for the PlayFab server: login with a Facebook token; each user's data is kept in a JSON file on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        /// <summary>
        /// Nothing in this stub reads it, while the PlayFab SDK needs it set to send calls to the
        /// title.
        /// </summary>
        public static string TitleId;
    }

    public class PlayFabResult<T>
    {
        public T Result;
        public PlayFabError Error;
    }

    public class PlayFabError { }

    /// <summary>Each call answers later on a pool thread, as a network call would.</summary>
    public static class PlayFabClientAPI
    {
        static readonly object store = new object();
        static string userFile;

        /// <summary>Like the server, it asks Facebook whose token this is.</summary>
        public static Task<PlayFabResult<LoginResult>> LoginWithFacebookAsync(LoginWithFacebookRequest request)
        {
            return Task.Run(() =>
            {
                Xamarin.Facebook.AccessToken token = Xamarin.Facebook.AccessToken.CurrentAccessToken;
                if (request.AccessToken == null || token == null || token.Token != request.AccessToken)
                {
                    // The failure carries an empty error, where PlayFab's PlayFabError gives an
                    // error code and message.
                    return new PlayFabResult<LoginResult> { Error = new PlayFabError() };
                }
                // CreateAccount and TitleId are ignored and no account is made; the user's file
                // appears only at the first update.
                userFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "playfab_" + token.UserId + ".json");
                return new PlayFabResult<LoginResult> { Result = new LoginResult() };
            });
        }

        public static Task<PlayFabResult<GetUserDataResult>> GetUserDataAsync(GetUserDataRequest request)
        {
            return Task.Run(() =>
            {
                if (userFile == null) return new PlayFabResult<GetUserDataResult> { Error = new PlayFabError() };
                Dictionary<string, string> data = Read();
                return new PlayFabResult<GetUserDataResult>
                {
                    Result = new GetUserDataResult
                    {
                        Data = data.Where(d => request.Keys == null || request.Keys.Contains(d.Key))
                            .ToDictionary(d => d.Key, d => new UserDataRecord { Value = d.Value })
                    }
                };
            });
        }

        public static Task<PlayFabResult<UpdateUserDataResult>> UpdateUserDataAsync(UpdateUserDataRequest request)
        {
            return Task.Run(() =>
            {
                if (userFile == null) return new PlayFabResult<UpdateUserDataResult> { Error = new PlayFabError() };
                lock (store)
                {
                    Dictionary<string, string> data = Read();
                    foreach (KeyValuePair<string, string> d in request.Data) data[d.Key] = d.Value;
                    File.WriteAllText(userFile, JsonSerializer.Serialize(data));
                }
                return new PlayFabResult<UpdateUserDataResult> { Result = new UpdateUserDataResult() };
            });
        }

        static Dictionary<string, string> Read()
        {
            lock (store)
            {
                return File.Exists(userFile) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(userFile)) : new Dictionary<string, string>();
            }
        }
    }
}

namespace PlayFab.ClientModels
{
    public class LoginWithFacebookRequest
    {
        public string AccessToken;
        public bool? CreateAccount;
        public string TitleId;
    }

    public class LoginResult { }

    public class GetUserDataRequest
    {
        public List<string> Keys;
    }

    public class GetUserDataResult
    {
        public Dictionary<string, UserDataRecord> Data;
    }

    public class UserDataRecord
    {
        public string Value;
    }

    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data;
    }

    public class UpdateUserDataResult { }
}
