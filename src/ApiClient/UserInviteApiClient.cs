/*
 * Sends user invitations and invite resends to the remote invite service by POST, with a matching
 * URL builder for each action. A new invite posts an invite model as the body and gets back the
 * created user's model. A resend posts only a user id as a named parameter and returns no result.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Invite;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.Web.ApiClient;
using Breezer.Networking.HttpClients;

namespace SyriTec.DataViewer.Web.UI.ApiClient
{
    public class UserInviteApiClient : BaseApiClient, IUserInviteWebService
    {
        public UserInviteApiClient(ApiHttpClient httpClient)
            : base(httpClient.Client)
        {
        }



        public virtual string UrlFor_InvitePracticeUser(PracticeUserInviteModel parameters, params KeyValuePair<string, object?>[] additionalParameters)
        {
            // The invite model is not part of the URL, and only the extra parameters are added.
            return CreateUri("InvitePracticeUser", (KeyValuePair<string, object?>[])CombineParameters(additionalParameters));
        }

        public Task<PracticeUserModel> InvitePracticeUser(PracticeUserInviteModel parameters)
        {
            // Returns the practice user model the server creates from the invite.
            return BasePost<PracticeUserInviteModel, PracticeUserModel>("InvitePracticeUser", parameters);
        }


        public virtual string UrlFor_InviteSyritecUser(UserInviteModel parameters, params KeyValuePair<string, object?>[] additionalParameters)
        {
            return CreateUri("InviteSyritecUser", (KeyValuePair<string, object?>[])CombineParameters(additionalParameters));
        }

        public Task<InternalStaffModel> InviteSyritecUser(UserInviteModel parameters)
        {
            return BasePost<UserInviteModel, InternalStaffModel>("InviteSyritecUser", parameters);
        }


        public virtual string UrlFor_ResendPracticeUserInvite(Guid user, params KeyValuePair<string, object?>[] additionalParameters)
        {
            // The user id is added after the caller's extra parameters, under the name "user" that
            // the resend call also uses.
            return CreateUri("ResendPracticeUserInvite", (KeyValuePair<string, object?>[])CombineParameters(additionalParameters, ParameterValue("user", user)));
        }

        public Task ResendPracticeUserInvite(Guid user)
        {
            // No body is sent, so the id parameter alone picks whose invite is resent.
            return BasePost("ResendPracticeUserInvite", ParameterValue("user", user));
        }


        public virtual string UrlFor_ResendSyritecUserInvite(Guid user, params KeyValuePair<string, object?>[] additionalParameters)
        {
            return CreateUri("ResendSyritecUserInvite", (KeyValuePair<string, object?>[])CombineParameters(additionalParameters, ParameterValue("user", user)));
        }

        public Task ResendSyritecUserInvite(Guid user)
        {
            // Has the same shape as the practice resend but calls the other resend action.
            return BasePost("ResendSyritecUserInvite", ParameterValue("user", user));
        }
    }
}
