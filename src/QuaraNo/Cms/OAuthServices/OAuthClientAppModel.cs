/*
 * Projects an app row into a plain model holding its id, client id and client secret. Each
 * attribute names the OauthAppFieldIndex column that fills the property it marks.
 */
using QuaraNo.Orm.Entities;
using QuaraNo.Cms.OAuthService.Common.Entities;

namespace QuaraNo.Cms.OAuthServices
{
    public class OAuthClientAppModel
    {
        [EntityProjector(true)]
        [OauthAppField(OauthAppFieldIndex.Id)]
        public uint? Id { get; set; }

        [OauthAppField(OauthAppFieldIndex.AppId)]
        public string ClientId { get; set; }

        [OauthAppField(OauthAppFieldIndex.AppSecret)]
        public string ClientSecret { get; set; }

    }
}
