/*
 * Sets the layout for views under /OAuth/Views, since ASP.NET Core runs a _ViewStart page before
 * each view in its folder and below. The layout comes from DetectLayout on the request's view
 * helper, reached through the Html helper rather than the injected RequestContext property. The
 * SearchAccount page sets no Layout of its own, so whatever is chosen here applies to it when this
 * page runs first. Like the other pages, it receives the shared imports and the same six injected
 * properties.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCoreGeneratedDocument.OAuth_Views__ViewStart), @"mvc.1.0.view", @"/OAuth/Views/_ViewStart.cshtml")]

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Dynamic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using QuaraNo.Common.Uri;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Microsoft.AspNetCore.Mvc.Razor;
    using QuaraNo.Cms;
    using QuaraNo.Cms.Services;
    using QuaraNo.Common.Collections;
    using QuaraNo.Common.Convert;
    using QuaraNo.Common.Encryption;
    using QuaraNo.Common.Extensions;
    using QuaraNo.Common.Interfaces;
    using QuaraNo.Common.Tree;
    using QuaraNo.Cms.Actions.ModuleActions;
    using QuaraNo.Cms.Compare;
    using QuaraNo.Cms.Converters;
    using QuaraNo.Cms.Converters.KeyValueConverters;
    using QuaraNo.Cms.CustomApex;
    using QuaraNo.Cms.CustomApex.Finishers.ApplyFinisher;
    using QuaraNo.Cms.CustomApex.Finishers.CalculatePriceFinishers;
    using QuaraNo.Cms.CustomApex.Preloaders.ApplyPreloader;
    using QuaraNo.Cms.CustomApex.Preloaders.CalculatePricePreloaders;
    using QuaraNo.Cms.Entities;
    using QuaraNo.Cms.Extensions;
    using QuaraNo.Cms.Finishers;
    using QuaraNo.Cms.Finishers.DefaultContentFinishers;
    using QuaraNo.Cms.Html;
    using QuaraNo.Cms.Interfaces;
    using QuaraNo.Cms.Languages;
    using QuaraNo.Cms.MediaGallery;
    using QuaraNo.Cms.Mvc;
    using QuaraNo.Cms.Navigation;
    using QuaraNo.Cms.OAuthServices.Controllers;
    using QuaraNo.Cms.Portal;
    using QuaraNo.Cms.Portal.Account;
    using QuaraNo.Cms.Portal.Account.Role;
    using QuaraNo.Cms.Portal.Content;
    using QuaraNo.Cms.Portal.Content.Content;
    #line 1 "/OAuth/Views/_ViewImports.cshtml"
using System.Linq

    ;

    #line default
    #line hidden
    #line 2 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Common.Extensions

    ;

    #line default
    #line hidden
    #line 3 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Common.Convert

    ;

    #line default
    #line hidden
    #line 4 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms

    ;

    #line default
    #line hidden
    #line 5 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Extensions

    ;

    #line default
    #line hidden
    #line 6 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Language

    ;

    #line default
    #line hidden
    #line 7 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Content

    ;

    #line default
    #line hidden
    #line 8 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Account

    ;

    #line default
    #line hidden
    #line 9 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Account.Role

    ;

    #line default
    #line hidden
    #line 10 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Services

    ;

    #line default
    #line hidden
    #line 11 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Portal.Content.Content

    ;

    #line default
    #line hidden
    #line 12 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Portal

    ;

    #line default
    #line hidden
    #line 13 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Common.Collections

    ;

    #line default
    #line hidden
    #line 14 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Common.Interfaces

    ;

    #line default
    #line hidden
    #line 15 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Navigation

    ;

    #line default
    #line hidden
    #line 16 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Entities

    ;

    #line default
    #line hidden
    #line 17 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Compare

    ;

    #line default
    #line hidden
    #line 18 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Languages

    ;

    #line default
    #line hidden
    #line 19 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Actions.ModuleActions

    ;

    #line default
    #line hidden
    #line 20 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Finishers

    ;

    #line default
    #line hidden
    #line 21 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Finishers.DefaultContentFinishers

    ;

    #line default
    #line hidden
    #line 22 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.CustomApex

    ;

    #line default
    #line hidden
    #line 23 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.CustomApex.Preloaders.ApplyPreloader

    ;

    #line default
    #line hidden
    #line 24 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.CustomApex.Preloaders.CalculatePricePreloaders

    ;

    #line default
    #line hidden
    #line 25 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.CustomApex.Finishers.ApplyFinisher

    ;

    #line default
    #line hidden
    #line 26 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.CustomApex.Finishers.CalculatePriceFinishers

    ;

    #line default
    #line hidden
    #line 27 "/OAuth/Views/_ViewImports.cshtml"
using static QuaraNo.Cms.Portal.Account.AccountOverviewAutoloadModel

    ;

    #line default
    #line hidden
    #line 28 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Converters

    ;

    #line default
    #line hidden
    #line 29 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Converters.KeyValueConverters

    ;

    #line default
    #line hidden
    #line 30 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Account

    ;

    #line default
    #line hidden
    #line 31 "/OAuth/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc

    ;

    #line default
    #line hidden
    #line 32 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.OAuthServices.Controllers

    ;

    #line default
    #line hidden
    #line 33 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Mvc

    ;

    #line default
    #line hidden
    #line 34 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.MediaGallery

    ;

    #line default
    // Two checksums, one for this page and one for the shared imports, so a change to either is
    // reflected in this type.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"70ad1496fe1ad367d6b1b9cc8f9c4375b790d325741df7b0ffcdbf078fa9e46c", @"/OAuth/Views/_ViewStart.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"c71fec9320061d3c62ffdf0e68ed90a51cb25d05cd7f95ec29aa7ba1b0ba5944", @"/OAuth/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/OAuth/Views/_ViewStart.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class OAuth_Views__ViewStart : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// Runs before the target view's own ExecuteAsync, so any Layout a view assigns later
        /// overrides the one set here. There is no await inside, hence the disabled 1998 warning.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line (1,9)-(1,97) 2 "/OAuth/Views/_ViewStart.cshtml"
// DetectLayout's result becomes the default layout path. If it returns null, no layout wraps the
// view. The call goes through the Html helper's RequestContext extension, so Html must already be
// set up for the current request when this runs.
Layout = this.Html.RequestContext().ViewHelper().DetectLayout();

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected before ExecuteAsync like on the other pages. Only Html is read here, to reach
        /// the request context and its view helper.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public QuaraNo.Cms.CmsRequestContext RequestContext { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed on dynamic because this page has no model; the layout lookup needs only the
        /// helper's request access, not a model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
