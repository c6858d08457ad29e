using System;
using QuaraNo.Orm;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthService.Common.Entities
{
	/// <summary>
	/// Row of OauthAppFields.Table; every property reads and writes the base field store by its
	/// OauthAppFields column, so an assignment can mark the entity dirty.
	/// </summary>
	public  class OauthAppEntity : EntityBase
	{
		public OauthAppEntity() : base(OauthAppFields.Table) { }

		public uint Id
		{
			// Id reads as 0 until the row is saved, and the service treats 0 as a new app.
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
		public string AppSecret
		{
			get { return GetValue<string>(OauthAppFields.AppSecret.Field); }
			set { base[OauthAppFields.AppSecret.Field] = value; }
		}
		/// <summary>
		/// Active, Limitation and the dates are nullable because the column may hold no value;
		/// AppDetailsSave always sets Active and Limitation.
		/// </summary>
		public bool? Active
		{
			get { return GetValue<bool?>(OauthAppFields.Active.Field); }
			set { base[OauthAppFields.Active.Field] = value; }
		}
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
}
