/*
 * Sends upload plans and file contents to the remote upload service by POST. A plan is posted for
 * checking, and the server's version of it comes back, possibly null. File data, plain or zipped,
 * goes in the request body, while the controller number, path, write time and byte length travel
 * as named parameters. Each upload action has a URL builder that adds the same four parameters.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using SyriTec.DataViewer.Common.UploaderModels;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.Web.ApiClient;
using Breezer.Networking.HttpClients;
using Breezer.Web.Shared.Models.Documents;

namespace SyriTec.DataViewer.Web.UI.ApiClient
{
    public class UploadApiClient : BaseApiClient, IUploadWebService
    {
        public UploadApiClient(ApiHttpClient httpClient)
            : base(httpClient.Client)
        {
        }



        public virtual string UrlFor_VerifyUploadPlan(UploadPlan requestedPlan, params KeyValuePair<string, object?>[] additionalParameters)
        {
            // Only the extra parameters go into this URL.
            return CreateUri("VerifyUploadPlan", (KeyValuePair<string, object?>[])CombineParameters(additionalParameters));
        }

        public Task<UploadPlan?> VerifyUploadPlan(UploadPlan requestedPlan)
        {
            // Posts the plan as the body. The return type allows a null result.
            return BasePost<UploadPlan, UploadPlan?>("VerifyUploadPlan", requestedPlan);
        }



        public virtual string UrlFor_UploadFileDirectZip(DocumentDataModel zippedData, string controllerNumber, string path, DateTime writetime, long byteLen, params KeyValuePair<string, object?>[] additionalParameters)
        {
            // The extra parameters come first, then the four file details under the same names the
            // POST call sends. The zipped data is body content, so it has no place in the URL.
            return CreateUri("UploadFileDirectZip", (KeyValuePair<string, object?>[])CombineParameters(additionalParameters, ParameterValue("controllerNumber", controllerNumber), ParameterValue("path", path), ParameterValue("writetime", writetime), ParameterValue("byteLen", byteLen)));
        }

        public Task UploadFileDirectZip(DocumentDataModel zippedData, string controllerNumber, string path, DateTime writetime, long byteLen)
        {
            // writetime and byteLen are sent exactly as given, alongside the zipped body.
            return BasePost<DocumentDataModel>("UploadFileDirectZip", zippedData, ParameterValue("controllerNumber", controllerNumber), ParameterValue("path", path), ParameterValue("writetime", writetime), ParameterValue("byteLen", byteLen));
        }


        public virtual string UrlFor_UploadFileDirect(DocumentDataModel data, string controllerNumber, string path, DateTime writetime, long byteLen, params KeyValuePair<string, object?>[] additionalParameters)
        {
            return CreateUri("UploadFileDirect", (KeyValuePair<string, object?>[])CombineParameters(additionalParameters, ParameterValue("controllerNumber", controllerNumber), ParameterValue("path", path), ParameterValue("writetime", writetime), ParameterValue("byteLen", byteLen)));
        }

        public Task UploadFileDirect(DocumentDataModel data, string controllerNumber, string path, DateTime writetime, long byteLen)
        {
            // Uses the same parameters as the zipped upload, with the data as the body.
            return BasePost<DocumentDataModel>("UploadFileDirect", data, ParameterValue("controllerNumber", controllerNumber), ParameterValue("path", path), ParameterValue("writetime", writetime), ParameterValue("byteLen", byteLen));
        }
    }
}
