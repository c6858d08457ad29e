using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthService.Common.Entities
{
    /// <summary>
    /// Row wrapper for the cms_oauth_app table; every property reads and writes the column named by
    /// OauthAppFields, so renaming a property here does not change the column.
    /// </summary>
    public class OAuthAppEntity : EntityBase
    {
        /// <summary>
        /// Binds the entity to the table declared on OauthAppFields; the static constructor there
        /// must have run InitFields first.
        /// </summary>
        public OAuthAppEntity() : base(OauthAppFields.Table)
        {
            
        }

        /// <summary>
        /// Database-generated primary key; stays zero until the row is stored.
        /// </summary>
        public uint Id
        {
            get => GetValue<uint>(OauthAppFields.Id.Field);
            set => this[OauthAppFields.Id.Field] = value;
        }

        public string Description
        {
            get => GetValue<string>(OauthAppFields.Description.Field);
            set => this[OauthAppFields.Description.Field] = value;
        }

        public string AppId
        {
            get => GetValue<string>(OauthAppFields.AppId.Field);
            set => this[OauthAppFields.AppId.Field] = value;
        }

        public string AppSecret
        {
            get => GetValue<string>(OauthAppFields.AppSecret.Field);
            set => this[OauthAppFields.AppSecret.Field] = value;
        }

        public bool? Active
        {
            get => GetValue<bool?>(OauthAppFields.Active.Field);
            set => this[OauthAppFields.Active.Field] = value;
        }

        /// <summary>
        /// Stored in the limitation column as the enum type itself; null when no limitation is set.
        /// </summary>
        public OAuthAppLimition? Limitation
        {
            get => GetValue<OAuthAppLimition?>(OauthAppFields.Limitation.Field);
            set => this[OauthAppFields.Limitation.Field] = value;
        }

        public
            System.DateTime? DateCreated
        {
            get => GetValue<
                System.DateTime?>(OauthAppFields.DateCreated.Field);
            set => this[OauthAppFields.DateCreated.Field] = value;
        }

        public
            System.DateTime? DateModified
        {
            get => GetValue<
                System.DateTime?>(OauthAppFields.DateModified.Field);
            set => this[OauthAppFields.DateModified.Field] = value;
        }

    }
}
