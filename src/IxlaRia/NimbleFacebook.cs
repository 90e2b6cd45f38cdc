/*
 * Facebook bridge contract: login with a permissions array, logout, friend and user info requests
 * built from string dictionaries, and passing an access token to ConnectToFB. Requests report back
 * through RequestCallback.
 */
using UnityEngine;
using System.Collections.Generic;

namespace IxlaRia
{
    public interface NimbleFacebook
    {
        void Login(string[] permissions, NimbleBridge_Facebook2.RequestCallback requestCallback);
        void Logout();
        void RequestFriendsInfo(Dictionary<string, string> dict, NimbleBridge_Facebook2.RequestCallback requestCallback);
        void RequestUserInfo(Dictionary<string, string> dict, NimbleBridge_Facebook2.RequestCallback requestCallback);
        void ConnectToFB(string accessToken);
        string GetAccessToken();    
    }
}
