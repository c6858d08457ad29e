/*
 * Renders a read-only detail panel for an OAuth access token, showing the model's name, expiry
 * date, scopes, access type and token value as label and span pairs inside a form. It then adds an
 * inline script that wires up the close, copy-to-clipboard and delete buttons. ExecuteAsync writes
 * the markup in document order. The form body and the nested script body are passed as async
 * callbacks to the tag helper scope manager, and they run when each element's content is produced.
 * The script's delete action posts the token's Id to the AppTokenDelete action and closes the form
 * once the server reports success.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCoreGeneratedDocument.OAuth_Views_OAuthAdmin_Forms_AppTokensDetail), @"mvc.1.0.view", @"/OAuth/Views/OAuthAdmin/Forms/AppTokensDetail.cshtml")]

namespace AspNetCoreGeneratedDocument
{
    using global::QuaraNo.Cms;
    using global::QuaraNo.Cms.Html;

    #pragma warning disable 1591
    // These attributes tie the class to the view file and its _ViewImports file by their SHA-256
    // hashes and a path identifier.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"fc1193e902aac2e167d015e719e671c50302cad79a3d0a6f338cd3ad80d4dc0e", @"/OAuth/Views/OAuthAdmin/Forms/AppTokensDetail.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"c71fec9320061d3c62ffdf0e68ed90a51cb25d05cd7f95ec29aa7ba1b0ba5944", @"/OAuth/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/OAuth/Views/OAuthAdmin/Forms/AppTokensDetail.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class OAuth_Views_OAuthAdmin_Forms_AppTokensDetail : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<QuaraNo.Cms.OAuthServices.Common.OauthTokenModel>
    #nullable disable
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", "text/javascript", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("editor"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first use because its constructor needs this page's own
        /// StartTagHelperWritingScope and EndTagHelperWritingScope methods.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Each of these fields is filled by CreateTagHelper during ExecuteAsync and added to the
        /// context that is current at that moment.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper;

        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public QuaraNo.Cms.OAuthService.Common.OAuthAppDatabaseContextService oauthAppService { get; private set; }

        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::QuaraNo.Cms.CmsRequestContext RequestContext { get; private set; }

        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }

        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }

        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }

        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }

        /// <summary>
        /// The helper is typed to OauthTokenModel, so the lambdas such as m =&gt; m.Name below
        /// resolve against the token model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<global::QuaraNo.Cms.OAuthServices.Common.OauthTokenModel> Html { get; private set; }
        #pragma warning disable 1998
        /// <summary>
        /// Writes literals and helper output straight into the page output. The only awaits are the
        /// tag helper runs for the script element and the form element, and the script is finished
        /// first because it is nested inside the form's content.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Requests the Form and EventInput client scripts before the form markup is written;
            // whatever the helper returns is written at this point.
            Write(Html.RequiresScript(global::QuaraNo.Cms.eClientScript.Form));
            WriteLiteral("\n");
            Write(Html.RequiresScript(global::QuaraNo.Cms.eClientScript.EventInput));
            WriteLiteral("\n");
            // Opens the form element's scope. The id string is unique to this element, and the
            // lambda that follows is the form's child content, which runs only when the form's
            // output content is requested.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "fc1193e902aac2e167d015e719e671c50302cad79a3d0a6f338cd3ad80d4dc0e11636", async() => {
                // The ids bttnClose and bttnDelete in this markup are what the inline script looks
                // up with $form.find, so renaming them here would silently leave the buttons
                // without handlers.
                WriteLiteral("\n    <h2>Access token</h2>\n\n    <div class=\"panel\">\n        <div class=\"scroll-panel\">\n            <div class=\"filter\">\n                <div class=\"flex-row flex-row-margin-bottom\">\n                    <div class=\"shrink\">\n                        <div class=\"button-bar\">\n                            <a href=\"#\" id=\"bttnClose\" title=\"Close\"><i class=\"icon-cancel\"></i></a>\n                        </div>\n                    </div>\n\n                    <div></div>\n\n                    <div class=\"shrink\">\n                        <div class=\"button-bar\">\n                            <a href=\"#\" id=\"bttnDelete\" class=\"fbicon-icon-delete\" title=\"Delete\"><i\n                                    class=\"icon-trash\"></i></a>\n                        </div>\n                    </div>\n                </div>\n            </div>\n\n            <ul class=\"form\">\n                <li class=\"group\">\n                    <ul>\n                        <li>");
                #nullable restore
                // Each field gets a label from CmsLabelFor, followed by a span holding a CmsSpan
                // with the "control" class, which displays the value read-only.
                Write(Html.CmsLabelFor(m => m.Name));

                #line default
                #line hidden
                #nullable disable
                WriteLiteral("\n                            <span>");
                #nullable restore
                Write(Html.CmsSpan(m => m.Name, new { @class = "control" }));

                #line default
                #line hidden
                #nullable disable
                WriteLiteral("</span></li>\n                        <li>");
                #nullable restore
                Write(Html.CmsLabelFor(m => m.DateValidTill));

                #line default
                #line hidden
                #nullable disable
                WriteLiteral("\n                            <span>");
                #nullable restore
                Write(Html.CmsSpan(m => m.DateValidTill, new { @class = "control" }));

                #line default
                #line hidden
                #nullable disable
                WriteLiteral("</span></li>\n                        <li>");
                #nullable restore
                Write(Html.CmsLabelFor(m => m.Scopes));

                #line default
                #line hidden
                #nullable disable
                WriteLiteral("\n                            <span>");
                #nullable restore
                // Scopes is written as list items only. The script later attaches itemList to
                // #Scopes, which replaces each raw value with a readable scope name.
                Write(Html.CmsUnsortedList(m => m.Scopes, new { itemsOnly = true }));

                #line default
                #line hidden
                #nullable disable
                WriteLiteral("</span></li>\n                    </ul>\n                </li>\n                <li class=\"group\">\n                    <ul>\n                        <li>");
                #nullable restore
                Write(Html.CmsLabelFor(m => m.AccessType));

                #line default
                #line hidden
                #nullable disable
                WriteLiteral("\n                            <span>");
                #nullable restore
                Write(Html.CmsSpan(m => m.AccessType, new { @class = "control" }));

                #line default
                #line hidden
                #nullable disable
                WriteLiteral("</span></li>\n                        <li>");
                #nullable restore
                Write(Html.CmsLabelFor(m => m.AccessToken));

                #line default
                #line hidden
                #nullable disable
                WriteLiteral("\n                            <span class=\"flex-row\">\n                                ");
                #nullable restore
                Write(Html.CmsSpan(m => m.AccessToken, new { @class = "control" }));

                #line default
                #line hidden
                #nullable disable
                WriteLiteral("\n                                <a href=\"#\" id=\"bttnAccessTokenCopy\" class=\"shrink fancyButton less-prio\"><i\n                                        class=\"icon-squares\"></i></a>\n                            </span>\n                        </li>\n                    </ul>\n                </li>\n            </ul>\n        </div>\n    </div>\n\n    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "fc1193e902aac2e167d015e719e671c50302cad79a3d0a6f338cd3ad80d4dc0e17137", async() => {
                    WriteLiteral(@"
        ""use strict"";

        $(function () {
            var $form = $(""");
                    #nullable restore
                    // The helper's result is written inside a JavaScript string and used as the
                    // jQuery selector that finds this form.
                    Write(Html.ScriptUID("form"));

                    #line default
                    #line hidden
                    #nullable disable
                    // The item template looks up the first entry in formData.Scope whose Id
                    // strictly equals the list value. For example, a value of 3 with Scope [{Id:3,
                    // Scope:"read"}] shows "read". If nothing matches, or the match has an empty
                    // Scope, it shows "(missing text)". isNew falls back to false when the form
                    // handler's options don't set it.
                    WriteLiteral(@""");
            var data = $form.dataSource();
            var isNew = $form.formHandler().options.isNew || false;
            var formData = $form.formData();

            $form.find(""#Scopes"").itemList({
                template: [
                    function (data) {
                        var item = $(formData.Scope).filter(function () {
                            return this.Id === data
                        }).eq(0)[0];
                        return $(""<span/>"")
                            .css(""width"", ""100%"")
                            .text((item && item.Scope) || ""(missing text)"");
                    }
                ]
            });

            async function copyToClipboard(text) {
                try {
                    await navigator.clipboard.writeText(text);
                    app.toast(""Copied to clipboard"");
                } catch (err) {
                    app.toast(""Failed: "" + err);
                }
            }

            $form.find(""#bttnAccessTokenCopy"").setClick(() => {
                var link = $form.find(""#");
                    #nullable restore
                    // Writes the fixed id AccessToken, which makes the selector #AccessToken and
                    // matches the span written for m.AccessToken.
                    Write("AccessToken");

                    #line default
                    #line hidden
                    #nullable disable
                    // The element's value is passed to copyToClipboard. A rejected clipboard write
                    // is caught there and shown as a "Failed:" toast, so it never reaches the
                    // page. The delete button is hidden when isNew is true.
                    WriteLiteral(@""").elementValue();
                copyToClipboard(link);
            });

            $form.find(""#bttnClose"").setClick(function (event) {
                $form.trigger(""close"");
            });

            $form.find(""#bttnDelete"")
                .toggleClass(""hide"", isNew)
                .setClick(function (event) {
                    var $me = $(this);

                    app.alertBox({
                        title: ""Delete?"",
                        text: ""Are you sure you want to delete this token?"",
                        type: """);
                    #nullable restore
                    // The icon name is written into the JavaScript string as the alert box type.
                    Write(global::QuaraNo.Cms.SweetAlertIcon.None);

                    #line default
                    #line hidden
                    #nullable disable
                    // On confirmation, disabled-delete is added to the form for as long as the
                    // request is in flight. Only the Id from the form's data source is sent.
                    WriteLiteral(@""",
                        showCancelButton: true,
                        confirmButtonColor: ""#DD6B55"",
                        confirmButtonText: ""Yes, delete it!"",
                        closeOnConfirm: true
                    }, function () {
                        $form.addClass(""disabled-delete"").formHandler().ajax({
                            source: $me,
                            data: {Id: data.Id},
                            url: """);
                    #nullable restore
                    // The URL of OAuthAdminController.AppTokenDelete is written into the ajax url
                    // string.
                    Write(Url.Action<QuaraNo.Cms.OAuthServices.Controllers.OAuthAdminController>(c => c.AppTokenDelete(null)));

                    #line default
                    #line hidden
                    #nullable disable
                    // Any response whose Succes field is not exactly true counts as a failure,
                    // including a missing field. The message falls back to ScriptUnknownError when
                    // the server sends no Error.
                    WriteLiteral("\"\n                        }).then(request => {\n                            $form.removeClass(\"disabled-delete\");\n\n                            if (request.response.Succes !== true) {\n                                app.alertBox(\"Oops\", (request.response.Error || ");
                    #nullable restore
                    Write(Html.ScriptUnknownError());

                    #line default
                    #line hidden
                    #nullable disable
                    WriteLiteral(@"), """);
                    #nullable restore
                    // On failure the error icon is shown and the chain returns false, so the form
                    // stays open. On success, close is triggered with [null, true].
                    Write(global::QuaraNo.Cms.SweetAlertIcon.Error);

                    #line default
                    #line hidden
                    #nullable disable
                    WriteLiteral(@""");
                                return false;
                            }

                            $form.trigger(""close"", [null, true]);
                        });
                    });
                });
        })
    ");
                }
                );
                // The script tag helper is created only after its content callback is registered.
                // Its Type comes from the static attribute.
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Type = (string)__tagHelperAttribute_0.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                // If no tag helper changed the content, SetOutputContentAsync runs the script body
                // lambda to fill the output. Without this call the script element would be empty.
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                // Restores the form's context. The form tag helpers below must be added to that
                // context, not to the script's.
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                // The newline is written after the script element, still inside the form content.
                WriteLiteral("\n");
            }
            );
            // RenderAtEndOfFormTagHelper writes content that other helpers defer to the end of the
            // form. Both helpers are added to the form context before it runs.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // The editor class is added as a plain HTML attribute of the form element.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // As with the script, the form's child content, which includes the finished script
            // element, is produced here when no helper has already set it.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
