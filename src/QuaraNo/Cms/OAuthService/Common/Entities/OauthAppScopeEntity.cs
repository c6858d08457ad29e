/*
 * Maps one row of the link table between apps and scopes. Each property reads or writes a column
 * through the base entity's GetValue and indexer, keyed by the matching OauthAppScopeFields entry,
 * so the class keeps no fields of its own.
 */
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthService.Common.Entities
{
    public class OauthAppScopeEntity : EntityBase
    {
        public OauthAppScopeEntity() : base(OauthAppScopeFields.Table)
        {
            
        }

        public uint Id
        {
            get => GetValue<uint>(OauthAppScopeFields.Id.Field);
            set => this[OauthAppScopeFields.Id.Field] = value;
        }

        /// <summary>
        /// Both foreign keys are nullable, so a row may hold either side of the link without the
        /// other.
        /// </summary>
        public
            uint? FkCmsOauthApp
        {
            get => GetValue<
                uint?>(OauthAppScopeFields.FkCmsOauthApp.Field);
            set => this[OauthAppScopeFields.FkCmsOauthApp.Field] = value;
        }

        public
            uint? FkCmsOauthScope
        {
            get => GetValue<
                uint?>(OauthAppScopeFields.FkCmsOauthScope.Field);
            set => this[OauthAppScopeFields.FkCmsOauthScope.Field] = value;
        }

    }
}
