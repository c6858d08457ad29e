/*
 * Maps one row linking a token to a scope, so the scopes tied to a token are the rows that share
 * its FkToken. Each property reads or writes a column through OauthTokenScopeFields, with both
 * keys nullable.
 */
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthService.Common.Entities
{
    public class OauthTokenScopeEntity : EntityBase
    {
        public OauthTokenScopeEntity() : base(OauthTokenScopeFields.Table)
        {
            
        }

        public uint Id
        {
            get => GetValue<uint>(OauthTokenScopeFields.Id.Field);
            set => this[OauthTokenScopeFields.Id.Field] = value;
        }

        public
            uint? FkToken
        {
            get => GetValue<
                uint?>(OauthTokenScopeFields.FkToken.Field);
            set => this[OauthTokenScopeFields.FkToken.Field] = value;
        }

        public
            uint? FkScope
        {
            get => GetValue<
                uint?>(OauthTokenScopeFields.FkScope.Field);
            set => this[OauthTokenScopeFields.FkScope.Field] = value;
        }

    }
}
