/*
 * Renders the details form for a single OAuth app, bound to an OauthAppModel, together with the
 * inline jQuery that runs it in the browser. ExecuteAsync first writes three client-script
 * requirements and asks the injected oauthAppService for the available scopes. It then opens a
 * form tag-helper context whose body writes the labelled fields and a nested script tag-helper
 * context. That script serializes the scopes into the page and wires the Close, Save and Delete
 * buttons to ajax calls on OAuthAdminController actions. Both contexts go through one shared scope
 * manager, so every Begin must be matched by an End in reverse order.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCoreGeneratedDocument.OAuth_Views_OAuthAdmin_Forms_AppDetails), @"mvc.1.0.view", @"/OAuth/Views/OAuthAdmin/Forms/AppDetails.cshtml")]



namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using QuaraNo.Cms;
    using QuaraNo.Cms.Html;
    using QuaraNo.Cms.OAuthServices.Controllers;
    /// <summary>
    /// Razor page typed to OauthAppModel, so the lambdas passed to Html (such as m =&gt; m.AppId)
    /// are checked against that model's members.
    /// </summary>
    internal sealed class OAuth_Views_OAuthAdmin_Forms_AppDetails : Microsoft.AspNetCore.Mvc.Razor.RazorPage<QuaraNo.Cms.OAuthServices.Common.OauthAppModel>
    {
        /// <summary>
        /// Shared by every render; it is both assigned to ScriptTagHelper.Type and added to the
        /// script context, so the emitted tag carries type="text/javascript".
        /// </summary>
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", "text/javascript", Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Added to the form context as a plain HTML attribute, giving the rendered form
        /// class="editor"; no tag helper reads it.
        /// </summary>
        private static readonly Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new Microsoft.AspNetCore.Html.HtmlString("editor"), Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        /// <summary>
        /// Always points at the innermost open element: Begin replaces it with the new child
        /// context and End restores the parent. The form-level code after the nested script block
        /// therefore depends on End having run first.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs every tag helper attached to a context; one runner serves both the form and the
        /// script.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first use, then reused for the whole render. It gets the page's own
        /// writing-scope callbacks so the markup written inside each Begin body is captured as that
        /// element's content and not sent straight to the response.
        /// </summary>
        private Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Tag-helper instances for the current render; each is created just before its context
        /// runs and is not reused across elements.
        /// </summary>
        private Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        private Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes output strictly in source order: script requirements, then the scope lookup, then
        /// the form, whose body is only run when its content is requested at the form-level
        /// SetOutputContentAsync.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Each RequiresScript result is written in place, with a newline literal between
            // calls.
            Write(
#nullable restore
#line (5,1)-(5,75) "OAuth/Views/OAuthAdmin/Forms/AppDetails.cshtml"
Html.RequiresScript(eClientScript.BootstrapTextBoxSelect)

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("\n");
            Write(
#nullable restore
#line (6,1)-(6,67) "OAuth/Views/OAuthAdmin/Forms/AppDetails.cshtml"
Html.RequiresScript(eClientScript.WillowCmsMediaDefaultForm)

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("\n");
            Write(
#nullable restore
#line (7,1)-(7,63) "OAuth/Views/OAuthAdmin/Forms/AppDetails.cshtml"
Html.RequiresScript(eClientScript.WillowCmsMediaWizard)

#line default
#line hidden
#nullable disable
            );
            WriteLiteral("\n");
#nullable restore
#line (9,1)-(10,4) "OAuth/Views/OAuthAdmin/Forms/AppDetails.cshtml"
// Fetched once, before the form opens, because the nested script body later serializes this same
// value into the page.
var scopes = oauthAppService.AvailableScopes();

#line default
#line hidden
#nullable disable

            // The lambda is the form's child content and does not run here. It runs when the
            // content is produced after the form helpers have been attached.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "e10ce1368c6da822c750aa2c134c475fa00a02ae774d2fb61c5f2b25aaac61c912178", async() => {
                // The ids bttnClose, bttnSave and bttnDelete are what the script below looks up,
                // so renaming them here breaks the button wiring.
                WriteLiteral("\n    <div class=\"panel\">\n        <div class=\"scroll-panel\">\n            <div class=\"flex-row\">\n                <div class=\"shrink\">\n                    <div class=\"button-bar\">\n                        <a href=\"#\" id=\"bttnClose\" title=\"Close\"><i class=\"icon-cancel\"></i></a>\n                        <a href=\"#\" id=\"bttnSave\" title=\"Save\"><i class=\"icon-ok\"></i></a>\n                    </div>\n                </div>\n\n                <div></div>\n\n                <div class=\"shrink\">\n                    <div class=\"button-bar\">\n                        <a href=\"#\" id=\"bttnDelete\" class=\"fbicon-icon-delete\" title=\"Delete\"><i class=\"icon-trash\"></i></a>\n                    </div>\n                </div>\n            </div>\n\n            <ul class=\"form\">\n                <li class=\"group\">\n                    <ul>\n                        <li class=\"new\">");
                // Rows with class "new" are always visible, while rows with class "existing" are
                // hidden by the script when the form handler reports isNew.
                Write(Html.CmsLabelFor(m => m.Description));
                WriteLiteral("\n                            <span>");
                Write(Html.CmsTextBox(m => m.Description, new { @class = "control" }));
                WriteLiteral("</span></li>\n                        <li class=\"existing\">");
                Write(Html.CmsLabelFor(m => m.AppId));
                WriteLiteral("\n                            <span>");
                // AppId and AppSecret are written as spans rather than inputs, so they are shown
                // but not edited in this form.
                Write(Html.CmsSpan(m => m.AppId, new { @class = "control" }));
                WriteLiteral("</span></li>\n                        <li class=\"existing\">");
                Write(Html.CmsLabelFor(m => m.AppSecret));
                WriteLiteral("\n                            <span>");
                Write(Html.CmsSpan(m => m.AppSecret, new { @class = "control" }));
                WriteLiteral("</span></li>\n                        <li class=\"new\">");
                Write(Html.CmsLabelFor(m => m.Limitation));
                WriteLiteral("\n                            <span>");
                Write(Html.CmsSpan(m => m.Limitation, new { @class = "control" }));
                WriteLiteral("</span></li>\n                        <li class=\"new\">");
                Write(Html.CmsLabelFor(m => m.Scope));
                WriteLiteral("\n                            <span>");
                // Rendered with multiple = true; the script later empties the element it finds by
                // id Scope and refills it from the serialized scopes, so options produced here are
                // replaced on the client.
                Write(Html.CmsDropDownList(m => m.Scope, new { multiple = true }));
                WriteLiteral("</span></li>\n                    </ul>\n                </li>\n            </ul>\n        </div>\n    </div>\n\n    ");
                // Begins a child context inside the form body; the scope manager nests it under
                // the form, and the End call after its output restores the form context.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "e10ce1368c6da822c750aa2c134c475fa00a02ae774d2fb61c5f2b25aaac61c917209", async() => {
                    WriteLiteral("\n        \"use strict\";\n\n        $(function () {\n            var $form = $(\"");
                    // Emitted inside a quoted jQuery selector, so the script operates on the
                    // element this UID identifies.
                    Write(Html.ScriptUID("form"));
                    WriteLiteral("\");\n            var data = $form.dataSource();\n            var isNew = $form.formHandler().options.isNew;\n            var scope = ");
                    // Written unquoted as a JavaScript expression; asOptions then reads each
                    // item's Id as the option value and Scope as its text.
                    Write(Html.Serialize(scopes));
                    // When the form is new, the delete button gets the hide class, and only the
                    // existing rows are hidden; rows marked new stay.
                    WriteLiteral(";\n\n            if (isNew) {\n                $form.find(\"li.existing\").addClass(\"hide\");\n            }\n\n            $form.find(\"#Scope\")\n                .empty()\n                .append(scope.asOptions({value: \"Id\", text: \"Scope\"}))\n                .checkboxDropDownList();\n\n            $form.find(\"#bttnClose\")\n                .setClick(function (event) {\n                    $form.trigger(\"close\");\n                });\n\n            $form.find(\"#bttnDelete\")\n                .toggleClass(\"hide\", isNew)\n                .setClick(function (event) {\n                    var $me = $(this);\n                    app.alertBox({\n                        title: \"Delete?\",\n                        text: \"Are you sure you want to delete this app, with its tokens?\",\n                        type: \"");
                    Write(SweetAlertIcon.Warning);
                    WriteLiteral("\",\n                        showCancelButton: true,\n                        confirmButtonColor: \"#DD6B55\",\n                        confirmButtonText: \"Yes, delete it!\",\n                        closeOnConfirm: true\n                    }, function () {\n                        $form.formHandler()\n                            .ajax({\n                                source: $me,\n                                data: {\n                                    Id: data.Id\n                                },\n                                url: \"");
                    // The lambda only selects the delete action whose URL is embedded. The request
                    // body is built in the script and sends just data.Id.
                    Write(Url.Action<OAuthAdminController>(c => c.AppDelete(null)));
                    WriteLiteral("\",\n                                onSucces: function (response) {\n                                    $form.trigger(\"close\", [null, true]);\n                                },\n                                onError: function (response) {\n                                    app.alertBox(\"Oops\", response.Error || \"");
                    // Literal fallback message used when the error response has no Error value.
                    Write("UnknownError");
                    WriteLiteral("\", \"");
                    Write(SweetAlertIcon.Error);
                    // Save passes validateForm: true to setClick, and both the save and delete
                    // success handlers trigger close with [null, true].
                    WriteLiteral("\");\n                                }\n                            });\n                    });\n                });\n\n            $form.find(\"#bttnSave\")\n                .setClick({validateForm: true}, function (event) {\n                    var $me = $(this);\n                    $form.formHandler()\n                        .ajax({\n                            source: $me,\n                            url: \"");
                    Write(Url.Action<OAuthAdminController>(c => c.AppDetailsSave(null)));
                    WriteLiteral("\",\n                            onSucces: function (response) {\n                                $form.trigger(\"close\", [null, true]);\n                            },\n                            onError: function (response) {\n                                app.alertBox(\"Oops\", response.Error || \"");
                    Write("UnknownError");
                    WriteLiteral("\", \"");
                    Write(SweetAlertIcon.Error);
                    WriteLiteral("\");\n                            }\n                        });\n                });\n        })\n    ");
                }
                );
                // Created per element. Its Type comes from the shared static attribute so it
                // matches what is written out.
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Type = (string)__tagHelperAttribute_0.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                // If no helper replaced the content, SetOutputContentAsync runs the script body
                // lambda so the inline JavaScript ends up inside the tag.
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                // Writes the finished script element into the form body; End must follow so the
                // context points back at the form before the form helpers are added.
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\n");
            }
            );
            // Both form helpers are attached to the outer context only after its body has been
            // defined, and they run together in one RunAsync call.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // Same pattern as the script: the body, including the nested script element, is
            // produced only when no helper has supplied content.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }
        #pragma warning restore 1998

        /// <summary>
        /// Set by the view engine before ExecuteAsync runs; oauthAppService supplies the scope
        /// list, Url builds the action URLs and Html renders the fields and script values.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public QuaraNo.Cms.OAuthService.Common.OAuthAppDatabaseContextService oauthAppService { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public QuaraNo.Cms.CmsRequestContext RequestContext { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<QuaraNo.Cms.OAuthServices.Common.OauthAppModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
