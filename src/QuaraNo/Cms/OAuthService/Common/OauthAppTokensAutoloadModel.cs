/*
 * Extends AutoloadModel with one nullable FkApp, which is null when no app id is given.
 */
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;
using System.Web;
using QuaraNo.Cms.Common.Models;
using QuaraNo.Cms.OAuthServices.Common;
using QuaraNo.Common.Convert;

namespace QuaraNo.Cms.OAuthService.Common
{
    public class OauthAppTokensAutoloadModel : AutoloadModel
    {
        public uint? FkApp { get; set; }
    }
}
