#pragma warning disable 1591
using System;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using QuaraNo.Cms;
using QuaraNo.Cms.Html;
using QuaraNo.Cms.Portal;
#nullable restore
#line 1 "/OAuth/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/OAuth/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Portal;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Html;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.Forms;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.OAuthService;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "/OAuth/Views/_ViewImports.cshtml"
using QuaraNo.Cms.OAuthService.Common;

#line default
#line hidden
#nullable disable
using Microsoft.AspNetCore.Razor;
using Microsoft.AspNetCore.Razor.Hosting;
using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
#nullable restore
#line 1 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
using QuaraNo.Cms.Html.Automations;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
using QuaraNo.Cms.OAuthService.Common;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
using QuaraNo.Cms.OAuthService.Forms;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
using QuaraNo.Cms.OAuthService.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
using QuaraNo.Orm.Expressions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
using static QuaraNo.Cms.OAuthService.Forms.LoginAccountsForm;

#line default
#line hidden
#nullable disable
namespace AspNetCoreGeneratedDocument
{
#nullable restore
[global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"ab70e4922bac9c19e800a2f99fc644299a0ff250826fc6d8d52559d1caf6acda", @"/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml")]
[global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"c71fec9320061d3c62ffdf0e68ed90a51cb25d05cd7f95ec29aa7ba1b0ba5944", @"/OAuth/Views/_ViewImports.cshtml")]
[global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml")]
[global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
#nullable restore
internal sealed class OAuth_Views_Api_Forms_ChangePasswordForm : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<QuaraNo.Cms.OAuthService.Common.OAuthPasswordChangeModel>
#nullable disable
{
    #line hidden
    #pragma warning disable 0169
    private string __tagHelperStringValueBuffer;
    #pragma warning restore 0169
    private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
    private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
    private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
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
    private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
    private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
    private global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper;
    private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", "text/javascript", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("editor"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("autocomplete", new global::Microsoft.AspNetCore.Html.HtmlString("off"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    #pragma warning disable 1998
    public override async global::System.Threading.Tasks.Task ExecuteAsync()
    {
#nullable restore
#line 1 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
Write(Html.RequiresScript(eClientScript.JQuery));

#line default
#line hidden
#nullable disable
            WriteLiteral("\n");
#nullable restore
#line 2 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
Write(Html.RequiresScript(eClientScript.cms_editor));

#line default
#line hidden
#nullable disable
            WriteLiteral("\n");
#nullable restore
#line 3 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
Write(Html.RequiresScript(eClientScript.cms_password_strength));

#line default
#line hidden
#nullable disable
            WriteLiteral("\n");
#nullable restore
#line 4 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
Write(Html.RequiresScript(eClientScript.cms_change_password));

#line default
#line hidden
#nullable disable
            WriteLiteral("\n");
#nullable restore
#line 12 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
  Html.RegisterValidationMessage(eClientValidationMessages.PasswordMismatch);
  Html.RegisterValidationMessage(eClientValidationMessages.PasswordStrongToWeak);

  var changePassword = requestContext.CmsMessages("password-change-required-change");

#line default
#line hidden
#nullable disable
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "ab70e4922bac9c19e800a2f99fc644299a0ff250826fc6d8d52559d1caf6acda13083", async() => {
                WriteLiteral("\n    ");
#nullable restore
#line 19 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
Write(Html.CmsHidden(model => model.Key));

#line default
#line hidden
#nullable disable
                WriteLiteral("\n\n    <p>");
#nullable restore
#line 21 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
   Write(RequestContext.CmsMessages("label_required_change_password"));

#line default
#line hidden
#nullable disable
                WriteLiteral("</p>\n    <p>");
#nullable restore
#line 22 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
   Write(requestContext.CmsMessages("PasswordRequirementsDescription"));

#line default
#line hidden
#nullable disable
                WriteLiteral("</p>\n\n    <ul class=\"form single-column\">\n        <li>");
#nullable restore
#line 25 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
       Write(Html.CmsLabelFor(m => m.PW1));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 25 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
                                        Write(Html.CmsPassword(m => m.PW1));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n        <li>");
#nullable restore
#line 26 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
       Write(Html.CmsLabelFor(m => m.PW2));

#line default
#line hidden
#nullable disable
                WriteLiteral("<span>");
#nullable restore
#line 26 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
                                        Write(Html.CmsPassword(m => m.PW2));

#line default
#line hidden
#nullable disable
                WriteLiteral("</span></li>\n    </ul>\n\n    <div class=\"errorMsg\"></div>\n\n    <div class=\"buttons\">\n        <div class=\"barcontainer\">\n            <div class=\"bc right additional\">\n                ");
#nullable restore
#line 33 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
           Write(Html.FancyButton("bttnCancel", RequestContext.CmsMessages("ButtonCancel"), FancyButtonIcon.Cancel, "weightless"));

#line default
#line hidden
#nullable disable
                WriteLiteral("\n            </div>\n            <div class=\"bc remaining\">\n                ");
#nullable restore
#line 36 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
           Write(Html.FancyButton(FancyButtonIcon.Check, changePassword));

#line default
#line hidden
#nullable disable
                WriteLiteral("\n            </div>\n        </div>\n    </div>\n\n    ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "ab70e4922bac9c19e800a2f99fc644299a0ff250826fc6d8d52559d1caf6acda16870", async() => {
                    WriteLiteral(@"
        ""use strict"";

        $(function () {
            var $form = $(""");
#nullable restore
#line 43 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
                               Write(Html.ScriptUID());

#line default
#line hidden
#nullable disable
                    WriteLiteral(@""");
            var data = $form.dataSource();
            var options = $form.formHandler().options;

            $form.find(""#bttnCancel"")
                .setClick(function (event) {
                    $form.formHandler()
                        .ajax({
                            url: data.CancelUrl,
                            data: {},
                            onSucces: function (response) {
                                $form.addClass(""disabled"");
                                setTimeout(() => document.location.href = response.Redirect, 0);
                            },
                            onError: function (response) {
                                $form.find('.errorMsg').text(response.Error || ""An unknown error occured"");
                                $form.find('#PW1, #PW2').val('');

                                if (response.Redirect) {
                                    $form.addClass(""disabled"");
                                    setTimeout(() => document.location.href = response.Redirect, 0);
                                }
                            }
                        });
                });

            $form.find(""#bttnSave"")
                .setClick({validateForm: true}, function (event) {
                    var $errorMsg = $form.find("".errorMsg"").empty();

                    $form.formHandler()
                        .ajax({
                            url: data.ChangePasswordUrl,
                            onSucces: function (response) {
                                $form.trigger(""close"", [response]);
                            },
                            onError: function (response) {
                                //app.alertBox(""Oops"", response.Error, """);
#nullable restore
#line 82 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"
                                                                               Write(SweetAlertIcon.Warning);

#line default
#line hidden
#nullable disable
                    WriteLiteral(@""");
                                $errorMsg.text(response.Error);
                            }
                        });
                });

            // Enter is submit
            $form.find('#PW1').keypress(function (e) {
                if (e.which === 13) {
                    $form.find('#PW2').trigger(""focus"");
                }
            });

            // Enter is submit
            $form.find('#PW2').keypress(function (e) {
                if (e.which === 13) {
                    $form.find('#bttnSave').trigger(""click"");
                }
            });

            setTimeout(function () {
                $form.find(""#PW1"").trigger(""focus"");
            }, 0);
        });
    ");
                }
                );
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
                __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Type = (string)__tagHelperAttribute_0.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\n");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_2);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
    }
    #pragma warning restore 1998
#nullable restore
#line 4 "/OAuth/Views/Api/Forms/ChangePasswordForm.cshtml"

    [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
    public CmsRequestContext requestContext { get; private set; }

    [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
    public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }

    [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
    public CmsRequestContext RequestContext { get; private set; }

    [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
    public IModelExpressionProvider ModelExpressionProvider { get; private set; }

    [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
    public IHtmlHelper<QuaraNo.Cms.OAuthService.Common.OAuthPasswordChangeModel> Html { get; private set; }

    [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
    public IJsonHelper Json { get; private set; }

    [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
    public IUrlHelper Url { get; private set; }
#line default
#line hidden
#nullable disable
}
}
#pragma warning restore 1591
