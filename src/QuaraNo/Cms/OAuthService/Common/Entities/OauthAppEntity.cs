/*
 * Two entity classes, OauthAppEntity and OAuthAppEntity, both bind to OauthAppFields.Table and
 * expose the same eight columns as typed properties. Each getter reads the column through
 * GetValue<T> with that column's field, and each setter writes the value through the entity's
 * indexer keyed by the same field. The service in this document fetches, edits and saves
 * OauthAppEntity rows through these properties.
 */
using System;
using QuaraNo.Orm;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthService.Common.Entities
{
	public  class OauthAppEntity : EntityBase
	{
		/// <summary>
		/// The table is handed to EntityBase here, so every field used by the properties below
		/// belongs to this table.
		/// </summary>
		public OauthAppEntity() : base(OauthAppFields.Table) { }

		/// <summary>
		/// Id is a non-nullable uint, unlike the other columns, which are nullable or reference
		/// types.
		/// </summary>
		public uint Id
		{
			get { return GetValue<uint>(OauthAppFields.Id.Field); }
			set { base[OauthAppFields.Id.Field] = value; }
		}
		public string Description
		{
			get { return GetValue<string>(OauthAppFields.Description.Field); }
			set { base[OauthAppFields.Description.Field] = value; }
		}
		public string AppId
		{
			get { return GetValue<string>(OauthAppFields.AppId.Field); }
			set { base[OauthAppFields.AppId.Field] = value; }
		}
		/// <summary>
		/// AppDetailsSave fills AppSecret and AppId once with random salts sized to the column
		/// maximum and keeps them on later edits.
		/// </summary>
		public string AppSecret
		{
			get { return GetValue<string>(OauthAppFields.AppSecret.Field); }
			set { base[OauthAppFields.AppSecret.Field] = value; }
		}
		public bool? Active
		{
			get { return GetValue<bool?>(OauthAppFields.Active.Field); }
			set { base[OauthAppFields.Active.Field] = value; }
		}
		/// <summary>
		/// AppDetailsSave sets this to OAuthAppLimition.Scope on every save.
		/// </summary>
		public OAuthAppLimition? Limitation
		{
			get { return GetValue<OAuthAppLimition?>(OauthAppFields.Limitation.Field); }
			set { base[OauthAppFields.Limitation.Field] = value; }
		}
		public DateTime? DateCreated
		{
			get { return GetValue<DateTime?>(OauthAppFields.DateCreated.Field); }
			set { base[OauthAppFields.DateCreated.Field] = value; }
		}
		public DateTime? DateModified
		{
			get { return GetValue<DateTime?>(OauthAppFields.DateModified.Field); }
			set { base[OauthAppFields.DateModified.Field] = value; }
		}
	}

	/// <summary>
	/// Same table and columns as OauthAppEntity; its setters use this[...], which resolves to the
	/// inherited EntityBase indexer because the class declares none, so they write exactly like the
	/// base[...] setters above.
	/// </summary>
	public class OAuthAppEntity : EntityBase
	{
		public OAuthAppEntity() : base(OauthAppFields.Table)
		{

		}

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
