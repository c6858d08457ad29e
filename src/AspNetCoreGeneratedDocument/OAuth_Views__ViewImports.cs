/*
 * Defines the namespace imports and injected properties that the other views under /OAuth/Views
 * share. The same using list and the same six injected properties appear in the SearchAccount page
 * and in _ViewStart, and the matching checksum on those classes ties them to this imports content.
 * Unlike those two, no assembly-level RazorCompiledItemAttribute names this type, so it is not
 * discovered as a view by path. Its ExecuteAsync writes only whitespace and produces no markup of
 * its own.
 */
#pragma warning disable 1591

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
using QuaraNo.Cms.Portal.Account.AccountOverviewAutoloadModel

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
    #line hidden
    // The checksum identifies the imports content this type reflects. The same value appears on
    // the SearchAccount and _ViewStart types, so all three must agree after an imports change.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"c71fec9320061d3c62ffdf0e68ed90a51cb25d05cd7f95ec29aa7ba1b0ba5944", @"/OAuth/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/OAuth/Views/_ViewImports.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class OAuth_Views__ViewImports : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// Async without any await, which is why warning 1998 is switched off around it. The three
        /// calls emit only newlines, so rendering this page yields whitespace and nothing else.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\n");
            WriteLiteral("\n");
            WriteLiteral("\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Each injected property is filled by the Razor page activator before ExecuteAsync. The
        /// setters are private, so code outside the page cannot replace them.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public QuaraNo.Cms.CmsRequestContext RequestContext { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url is declared here so views sharing these imports can build action links, as the
        /// SearchAccount page does for OAuthAdminController.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed on dynamic because this page declares no model; views with a model, such as the
        /// SearchAccount page, declare Html against their own model type instead.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
