/*
 * Renders the account search-and-select panel: a form holding a filter bar, an empty ul.overview
 * list and an inline script that turns the list into a load-more overview of accounts fetched
 * through OAuthAdminController.SearchAccounts. ExecuteAsync first reads localized texts and the
 * cached domains. It then opens a form scope whose body writes the markup and a nested script
 * scope, and runs the form tag helpers last, which is when that body executes. In the browser,
 * picking an account triggers "close" on the form with the item's data. The close button triggers
 * "close" with none, and any change triggers "invalidate" then "search".
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCoreGeneratedDocument.OAuth_Views_OAuthAdmin_Forms_SearchAccount), @"mvc.1.0.view", @"/OAuth/Views/OAuthAdmin/Forms/SearchAccount.cshtml")]

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Dynamic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using QuaraNo.Common;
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
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"1708980c969e1215986cb33af70014d45ac5b84bef205d1b8c0563fb48715f8b", @"/OAuth/Views/OAuthAdmin/Forms/SearchAccount.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"c71fec9320061d3c62ffdf0e68ed90a51cb25d05cd7f95ec29aa7ba1b0ba5944", @"/OAuth/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/OAuth/Views/OAuthAdmin/Forms/SearchAccount.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class OAuth_Views_OAuthAdmin_Forms_SearchAccount : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<QuaraNo.Cms.Portal.Account.AccountOverviewAutoloadModel.AccountFilter>
    #nullable disable
    {
        /// <summary>
        /// Holds whichever tag-helper context is current. Each Begin replaces it and each End
        /// restores the enclosing one, so after the script scope ends, the code that follows works
        /// on the form's context again.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// One runner serves both the form and the script element of a render.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        /// <summary>
        /// Backing field for the lazily created scope manager below; it stays null until the first
        /// Begin call of a render.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // Created on first use with the page's StartTagHelperWritingScope and
                // EndTagHelperWritingScope. Child content of a tag helper is then buffered rather
                // than written straight to the response.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Tag helper instances are assigned through CreateTagHelper during ExecuteAsync, just
        /// before each is added to its execution context.
        /// </summary>
        private Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        private Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper;
        /// <summary>
        /// Static, so one instance is shared by every render. Its Value is both copied onto
        /// ScriptTagHelper.Type and added as an attribute, so type="text/javascript" reaches the
        /// output.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", "text/javascript", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Wrapped in HtmlString, so the value "editor" is written as-is rather than HTML-encoded.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("editor"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Order matters: the locals computed first are captured by the body lambdas, which run
        /// only later, when the form tag helper output asks for its content.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line (26,24)-(26,31) 2 "/OAuth/Views/OAuthAdmin/Forms/SearchAccount.cshtml"
 // Localized title for the show-inactive toggle button, written into its title attribute inside
 // the form body.
 var titleShowInactive = this.RequestContext.CmsMessages("label-show-inactive"); 

#line default
#line hidden
#nullable disable
        // Placeholders for the query box and the domain dropdown, also looked up as localized
        // messages by key.
        var querySearch = this.RequestContext.CmsMessages("placeholder-search-account");
        var domainSearch = this.RequestContext.CmsMessages("placeholder-search-domain");
        // Each cached domain becomes a KeyValueModel<uint> built from its Id and Name. ToList
        // fixes the list once before it is serialized into the script. The script reads the fields
        // "Id" and "Label" from each item, so the serialized shape must expose those names. An
        // empty cache gives an empty array and a dropdown with only the blank option.
        var domains = this.RequestContext.DomainCache().Select(d => new KeyValueModel<uint>(d.Id, d.Name)).ToList();

            // Opens the outer form scope. The async lambda is the form's child content and does
            // not run here; it runs when content is requested at the end of ExecuteAsync.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "1708980c969e1215986cb33af70014d45ac5b84bef205d1b8c0563fb48715f8b11740", async() => {
                // Heading plus the close and refresh buttons; the script looks these anchors up by
                // id.
                WriteLiteral("\n    <h2>Search and select account</h2>\n\n    <div class=\"panel\">\n        <div class=\"scroll-panel\">\n            <div class=\"filter\">\n                <div class=\"flex-row flex-row-margin-bottom\">\n                    <div class=\"shrink\">\n                        <div class=\"button-bar\">\n                            <a href=\"#\" id=\"bttnClose\" title=\"Close\"><i class=\"icon-cancel\"></i></a>\n                            <a href=\"#\" id=\"bttnSearch\" title=\"Search\"><i class=\"icon-cw\"></i></a>\n                        </div>\n                    </div>\n\n                    <div class=\"shrink\">");
                WriteLiteral("\n                        <div id=\"ShowInactive\" name=\"ShowInactive\" data-prop=\"ShowInactive\"\n                             class=\"button-bar source-toggles\">\n                            <a href=\"#\" id=\"bttnShowInactive\"");
                // Builds the title attribute piece by piece. The value passed with isLiteral false
                // is HTML-encoded, so the localized text cannot break out of the attribute.
                BeginWriteAttribute("title", " title=\"", 1403, "\"", 1429, 1);
#nullable restore
#line (28,90)-(28,108) 2 "/OAuth/Views/OAuthAdmin/Forms/SearchAccount.cshtml"
WriteAttributeValue("", 1411, titleShowInactive, 1411, 18, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                // Closes the toggle anchor and its bar, then opens the bar that holds the query
                // box.
                WriteLiteral(" data-toggle=\"1\"><i\n                                    class=\"icon-eye-off\"></i></a>\n                        </div>\n                    </div>\n\n                    <div class=\"shrink\">\n                        <div class=\"button-bar\">\n                            ");
#nullable restore
#line 34 "/OAuth/Views/OAuthAdmin/Forms/SearchAccount.cshtml"
                       // Text input bound to AccountFilter.Query through an expression, so it
                       // follows that property. Its placeholder is the localized text read above.
                       Write(Html.CmsTextBox(m => m.Query, new {Type = "text", Placeholder = querySearch}));

#line default
#line hidden
#nullable disable
                WriteLiteral("\n                            <a href=\"#\" id=\"bttnSearch\" title=\"Refresh\"><i class=\"icon-search\"></i></a>\n                        </div>\n                    </div>\n\n                    <div class=\"shrink\">\n                        <div class=\"button-bar\">\n                            ");
#nullable restore
#line 41 "/OAuth/Views/OAuthAdmin/Forms/SearchAccount.cshtml"
                       // Dropdown bound to AccountFilter.FkDomain. The script below finds it as
                       // #FkDomain and replaces its options, so the property name and that
                       // selector must stay in step.
                       Write(Html.CmsDropDownList(c => c.FkDomain, new {AutoSubmit = true, Placeholder = domainSearch}));

#line default
#line hidden
#nullable disable
                // The ul.overview is written empty; rows are added only in the browser by the
                // load-more overview.
                WriteLiteral("\n                        </div>\n                    </div>\n\n                    <div></div>\n\n                    <div class=\"shrink\">\n                        <div class=\"button-bar\">\n                            <a href=\"#\" id=\"bttnMenu\" title=\"Options\"><i class=\"icon-ellipsis-vert\"></i></a>\n                        </div>\n                    </div>\n                </div>\n            </div>\n\n            <ul class=\"overview\"></ul>\n        </div>\n    </div>\n\n    ");
                // Opens the nested script scope. From here until its End, the context field refers
                // to the script element, not the form.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "1708980c969e1215986cb33af70014d45ac5b84bef205d1b8c0563fb48715f8b15124", async() => {
                    WriteLiteral("\n        \"use strict\";\n\n        $(function () {\n            var $form = $(\"");
#nullable restore
#line 73 "/OAuth/Views/OAuthAdmin/Forms/SearchAccount.cshtml"
                    // Writes the form's script identifier into a jQuery selector, so $form scopes
                    // every later lookup to this one form.
                    Write(Html.ScriptUID("form"));

#line default
#line hidden
#nullable disable
                    WriteLiteral("\");\n            var $ul = $form.find(\"ul.overview\");\n            var domains = ");
#nullable restore
#line 75 "/OAuth/Views/OAuthAdmin/Forms/SearchAccount.cshtml"
                      // The domain list is serialized into a JavaScript literal. The "|| []" that
                      // follows gives an empty array when the serialized value is falsy, such as
                      // null.
                      Write(Html.Serialize(domains));

#line default
#line hidden
#nullable disable
                    // Client setup in order: refill #FkDomain with a blank option plus one option
                    // per domain, enable the toggle bar and the load-more filter on the list, then
                    // define the click handler. The handler stops the event and closes the form,
                    // passing the clicked row's data source.
                    WriteLiteral(" || [];\n\n            $form.find(\"#FkDomain\")\n                .empty()\n                .append($(\"<option/>\"))\n                .append(domains.asOptions({value: \"Id\", text: \"Label\"}))\n                .checkboxDropDownList();\n\n            $form.find(\"#ShowInactive\").buttonToggles();\n\n            $form.autoLoadMoreFilter({\n                element: $ul,\n                searchButton: $form.find(\"#bttnSearch\")\n            });\n\n            var overview = {\n                onClick: function (event, $li) {\n                    event.preventDefault();\n                    event.stopPropagation();\n\n                    $form.trigger(\"close\", [$li.dataSource()]);\n                }\n            };\n\n            ");
#nullable restore
#line 99 "/OAuth/Views/OAuthAdmin/Forms/SearchAccount.cshtml"
       // Emits the overview setup. Rows are keyed by Id, and adding rows is disabled. Rows load
       // from SearchAccounts, with Name and Email columns weighted 50 each. The two small
       // templates only write the JavaScript names $ul and overview.onClick into that setup.
       Write(Html.AutoLoadMoreForm<SimpleAccountModel>(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                       // PushWriter redirects output into the template's writer and PopWriter
                       // restores the page writer; the pair must stay balanced or later text goes
                       // to the wrong place.
                       PushWriter(__razor_template_writer);
                       WriteLiteral("$ul");
                       PopWriter();
                   }))
                   .SetUniqueField(m => m.Id)
                   .AllowNew(false)
                   .Action<OAuthAdminController>(Url, c => c.SearchAccounts(null))
                   .AddTemplate(d => d.Name, "Name", 50f)
                   .AddTemplate(d => d.Email, "Email", 50f)
                   .OnClick(item => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async(__razor_template_writer) => {
                       PushWriter(__razor_template_writer);
                       // Refers by name to the handler object defined in the script text above, so
                       // renaming one requires renaming the other.
                       WriteLiteral("overview.onClick");
                       PopWriter();
                   }))
                   .Render()
            );

#line default
#line hidden
#nullable disable
                    // Ends the emitted setup statement, then wires the close button to "close"
                    // with no data. Any change event on the form invalidates loaded rows and
                    // searches again, which is how the auto-submitting domain dropdown refreshes
                    // the list.
                    WriteLiteral(";\n\n            $form.find(\"#bttnClose\").setClick(function () {\n                $form.trigger(\"close\");\n            });\n\n            $form.on(\"change\", function (event) {\n                event.preventDefault();\n                event.stopPropagation();\n                $form.trigger(\"invalidate\").trigger(\"search\");\n            });\n        });\n    ");
                }
                );
                // Created after the script's content lambda is registered but before that lambda
                // runs.
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Type = (string)__tagHelperAttribute_0.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                // If no tag helper replaced the element's content, the script body lambda executes
                // here and becomes the element's content.
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                // Writes the finished script element into the form's buffered child content, not
                // directly to the response.
                Write(__tagHelperExecutionContext.Output);
                // Ends the script scope, so the context field points at the form again for what
                // follows.
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\n");
            }
            );
            // Both form tag helpers share the form context and see the class attribute added
            // below.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // The whole form body, including the nested script scope, executes here when no tag
            // helper has already set the content.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Ends the outermost scope; after this the context field is back to null.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected properties are set before ExecuteAsync runs. RequestContext supplies messages
        /// and domains, Url lets the overview resolve the SearchAccounts action, and Html is typed
        /// on AccountFilter so m =&gt; m.Query and c =&gt; c.FkDomain are checked against it.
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
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<QuaraNo.Cms.Portal.Account.AccountOverviewAutoloadModel.AccountFilter> Html { get; private set; }
    }
}
#pragma warning restore 1591
