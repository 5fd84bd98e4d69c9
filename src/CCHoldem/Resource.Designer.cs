using System;
using Android.Runtime;
namespace CCHoldem{[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks","1.0.0.0")]public class Resource{static Resource(){global::Android.Runtime.ResourceIdManager.UpdateIdValues();}public static void UpdateIdValues(){}
/// <summary>
/// Each constant is an Android resource id of the form 0x7FTTEEEE, where TT is the resource type
/// and EEEE the entry. For example, imageAspectRatioAdjust 2130771968 is 0x7F010000, type 01 and
/// entry 0. Values in one nested class share the type byte and must stay unique within it.
/// </summary>
public Resource(){}public class Attribute{public const int adSize=2130771974;public const int adSizes=2130771975;public const int adUnitId=2130771976;
public const int buttonSize=2130771971;public const int circleCrop=2130771970;public const int colorScheme=2130771972;public const int font=2130771984;
public const int fontProviderAuthority=2130771977;public const int fontProviderCerts=2130771980;public const int fontProviderFetchStrategy=2130771981;
public const int fontProviderFetchTimeout=2130771982;public const int fontProviderPackage=2130771978;public const int fontProviderQuery=2130771979;
public const int fontStyle=2130771983;public const int fontWeight=2130771985;public const int imageAspectRatio=2130771969;public const int imageAspectRatioAdjust=2130771968;
/// <summary>
/// Every nested class has a static constructor that calls ResourceIdManager.UpdateIdValues. This
/// runs the runtime id refresh before the first constant or array in that class is read. The
/// private constructors keep these holders from being instantiated.
/// </summary>
public const int scopeUris=2130771973;static Attribute(){global::Android.Runtime.ResourceIdManager.UpdateIdValues();}private Attribute(){}}public class Boolean{public const int abc_action_bar_embed_tabs=2131230720;
static Boolean(){global::Android.Runtime.ResourceIdManager.UpdateIdValues();}private Boolean(){}}public class Color{public const int common_google_signin_btn_text_dark=2131099660;
public const int common_google_signin_btn_text_dark_default=2131099648;public const int common_google_signin_btn_text_dark_disabled=2131099649;public const int common_google_signin_btn_text_dark_focused=2131099650;
public const int common_google_signin_btn_text_dark_pressed=2131099651;public const int common_google_signin_btn_text_light=2131099661;public const int common_google_signin_btn_text_light_default=2131099652;
public const int common_google_signin_btn_text_light_disabled=2131099653;public const int common_google_signin_btn_text_light_focused=2131099654;
public const int common_google_signin_btn_text_light_pressed=2131099655;public const int common_google_signin_btn_tint=2131099662;public const int notification_action_color_filter=2131099656;
public const int notification_icon_bg_color=2131099657;public const int ripple_material_light=2131099658;public const int secondary_text_default_material_light=2131099659;
static Color(){global::Android.Runtime.ResourceIdManager.UpdateIdValues();}private Color(){}}public class Dimension{public const int compat_button_inset_horizontal_material=2131296260;
public const int compat_button_inset_vertical_material=2131296261;public const int compat_button_padding_horizontal_material=2131296262;public const int compat_button_padding_vertical_material=2131296263;
public const int compat_control_corner_material=2131296264;public const int notification_action_icon_size=2131296265;public const int notification_action_text_size=2131296266;
public const int notification_big_circle_margin=2131296267;public const int notification_content_margin_start=2131296257;public const int notification_large_icon_height=2131296268;
public const int notification_large_icon_width=2131296269;public const int notification_main_column_padding_top=2131296258;public const int notification_media_narrow_margin=2131296259;
public const int notification_right_icon_size=2131296270;public const int notification_right_side_padding_top=2131296256;public const int notification_small_icon_background_padding=2131296271;
public const int notification_small_icon_size_as_large=2131296272;public const int notification_subtext_size=2131296273;public const int notification_top_pad=2131296274;
public const int notification_top_pad_large_text=2131296275;static Dimension(){global::Android.Runtime.ResourceIdManager.UpdateIdValues();}
private Dimension(){}}public class Drawable{public const int common_full_open_on_phone=2130837504;public const int common_google_signin_btn_icon_dark=2130837505;
public const int common_google_signin_btn_icon_dark_focused=2130837506;public const int common_google_signin_btn_icon_dark_normal=2130837507;
public const int common_google_signin_btn_icon_dark_normal_background=2130837508;public const int common_google_signin_btn_icon_disabled=2130837509;
public const int common_google_signin_btn_icon_light=2130837510;public const int common_google_signin_btn_icon_light_focused=2130837511;
public const int common_google_signin_btn_icon_light_normal=2130837512;public const int common_google_signin_btn_icon_light_normal_background=2130837513;
public const int common_google_signin_btn_text_dark=2130837514;public const int common_google_signin_btn_text_dark_focused=2130837515;
public const int common_google_signin_btn_text_dark_normal=2130837516;public const int common_google_signin_btn_text_dark_normal_background=2130837517;
public const int common_google_signin_btn_text_disabled=2130837518;public const int common_google_signin_btn_text_light=2130837519;
public const int common_google_signin_btn_text_light_focused=2130837520;public const int common_google_signin_btn_text_light_normal=2130837521;
public const int common_google_signin_btn_text_light_normal_background=2130837522;public const int googleg_disabled_color_18=2130837523;
public const int googleg_standard_color_18=2130837524;public const int Icon=2130837525;public const int notification_action_background=2130837526;
public const int notification_bg=2130837527;public const int notification_bg_low=2130837528;public const int notification_bg_low_normal=2130837529;
public const int notification_bg_low_pressed=2130837530;public const int notification_bg_normal=2130837531;public const int notification_bg_normal_pressed=2130837532;
/// <summary>
/// The entries are not in alphabetical order. notification_template_icon_bg is 2130837537, after
/// Splash at 2130837536, so no id can be inferred from a name's position in the list.
/// </summary>
public const int notification_icon_background=2130837533;public const int notification_template_icon_bg=2130837537;public const int notification_template_icon_low_bg=2130837538;
public const int notification_tile_bg=2130837534;public const int notify_panel_notification_icon_bg=2130837535;public const int Splash=2130837536;
static Drawable(){global::Android.Runtime.ResourceIdManager.UpdateIdValues();}private Drawable(){}}public class Id{public const int action_container=2131361813;
public const int action_divider=2131361825;public const int action_image=2131361814;public const int action_text=2131361815;public const int actions=2131361826;
public const int adView=2131361812;public const int adjust_height=2131361798;public const int adjust_width=2131361799;public const int async=2131361807;
public const int auto=2131361804;public const int blocking=2131361808;public const int chronometer=2131361824;public const int dark=2131361805;
public const int forever=2131361809;public const int icon=2131361817;public const int icon_group=2131361827;public const int icon_only=2131361801;
public const int info=2131361820;public const int italic=2131361810;public const int light=2131361806;public const int line1=2131361792;
public const int line3=2131361793;public const int none=2131361800;public const int normal=2131361811;public const int notification_background=2131361822;
public const int notification_main_column=2131361818;public const int notification_main_column_container=2131361816;public const int right_icon=2131361821;
public const int right_side=2131361819;public const int standard=2131361802;public const int tag_transition_group=2131361794;public const int text=2131361795;
public const int text2=2131361796;public const int time=2131361823;public const int title=2131361797;public const int wide=2131361803;static Id(){
global::Android.Runtime.ResourceIdManager.UpdateIdValues();}private Id(){}}public class Integer{public const int google_play_services_version=2130968576;
public const int status_bar_notification_info_maxnum=2130968577;static Integer(){global::Android.Runtime.ResourceIdManager.UpdateIdValues();}private Integer(){
}}public class Layout{public const int activity_main=2130903040;public const int notification_action=2130903041;public const int notification_action_tombstone=2130903042;
public const int notification_template_custom_big=2130903043;public const int notification_template_icon_group=2130903044;public const int notification_template_part_chronometer=2130903045;
public const int notification_template_part_time=2130903046;static Layout(){global::Android.Runtime.ResourceIdManager.UpdateIdValues();}
private Layout(){}}public class String{public const int ApplicationName=2131034137;public const int Hello=2131034136;public const int common_google_play_services_enable_button=2131034113;
public const int common_google_play_services_enable_text=2131034114;public const int common_google_play_services_enable_title=2131034115;
public const int common_google_play_services_install_button=2131034116;public const int common_google_play_services_install_text=2131034117;
public const int common_google_play_services_install_title=2131034118;public const int common_google_play_services_notification_ticker=2131034119;
public const int common_google_play_services_unknown_issue=2131034112;public const int common_google_play_services_unsupported_text=2131034120;
public const int common_google_play_services_update_button=2131034121;public const int common_google_play_services_update_text=2131034122;
public const int common_google_play_services_update_title=2131034123;public const int common_google_play_services_updating_text=2131034124;
public const int common_google_play_services_wear_update_text=2131034125;public const int common_open_on_phone=2131034126;public const int common_signin_button_text=2131034127;
/// <summary>
/// s1 through s6 are consecutive ids, 2131034129 to 2131034134. Code that steps from one to the
/// next depends on that run staying unbroken.
/// </summary>
public const int common_signin_button_text_long=2131034128;public const int s1=2131034129;public const int s2=2131034130;public const int s3=2131034131;
public const int s4=2131034132;public const int s5=2131034133;public const int s6=2131034134;public const int status_bar_notification_info_overflow=2131034135;
static String(){global::Android.Runtime.ResourceIdManager.UpdateIdValues();}private String(){}}public class Style{public const int TextAppearance_Compat_Notification=2131165185;
public const int TextAppearance_Compat_Notification_Info=2131165186;public const int TextAppearance_Compat_Notification_Line2=2131165191;
public const int TextAppearance_Compat_Notification_Time=2131165187;public const int TextAppearance_Compat_Notification_Title=2131165188;
public const int Theme_IAPTheme=2131165184;public const int Theme_Splash=2131165192;public const int Widget_Compat_NotificationActionContainer=2131165189;
public const int Widget_Compat_NotificationActionText=2131165190;static Style(){global::Android.Runtime.ResourceIdManager.UpdateIdValues();}
/// <summary>
/// Each styleable int array lists attribute ids in a fixed order. The matching _Name constants are
/// indexes into that array, not resource ids. For example, AdsAttrs_adUnitId = 2 selects
/// 2130771976, which is Attribute.adUnitId. Reordering an array without renumbering its index
/// constants reads the wrong attribute from a typed attribute set.
/// </summary>
private Style(){}}public class Styleable{public static int[] AdsAttrs;public const int AdsAttrs_adSize=0;public const int AdsAttrs_adSizes=1;
/// <summary>
/// FontFamily indexes follow the array order, not the declaration order here. fontProviderCerts is
/// 3 because 2130771980 sits fourth in the array, and fontProviderPackage is 1.
/// </summary>
public const int AdsAttrs_adUnitId=2;public static int[] FontFamily;public const int FontFamily_fontProviderAuthority=0;public const int FontFamily_fontProviderCerts=3;
public const int FontFamily_fontProviderFetchStrategy=4;public const int FontFamily_fontProviderFetchTimeout=5;public const int FontFamily_fontProviderPackage=1;
/// <summary>
/// The first three FontFamilyFont entries are framework attributes with the 0x01 package prefix,
/// which is why they carry the android_ name prefix. The app's own font, fontStyle and fontWeight
/// follow at 3 to 5. Within each group the ids are in ascending order, so android_fontWeight is 1
/// and android_fontStyle is 2.
/// </summary>
public const int FontFamily_fontProviderQuery=2;public static int[] FontFamilyFont;public const int FontFamilyFont_android_font=0;
public const int FontFamilyFont_android_fontStyle=2;public const int FontFamilyFont_android_fontWeight=1;public const int FontFamilyFont_font=4;
/// <summary>
/// LoadingImageView starts with imageAspectRatioAdjust at 0, matching the lowest attribute id,
/// 2130771968.
/// </summary>
public const int FontFamilyFont_fontStyle=3;public const int FontFamilyFont_fontWeight=5;public static int[] LoadingImageView;public const int LoadingImageView_circleCrop=2;
public const int LoadingImageView_imageAspectRatio=1;public const int LoadingImageView_imageAspectRatioAdjust=0;public static int[] SignInButton;
/// <summary>
/// The SignInButton indexes 0 to 2 map to buttonSize, colorScheme and scopeUris, whose ids are
/// 2130771971 to 2130771973.
/// </summary>
public const int SignInButton_buttonSize=0;public const int SignInButton_colorScheme=1;public const int SignInButton_scopeUris=2;static Styleable(){
// The arrays are filled here rather than declared constant because C# allows const only for
// scalars. Each literal must stay equal to the Attribute constant it mirrors. The closing
// UpdateIdValues call runs after the arrays are built, so any ids it adjusts are already in place.
Styleable.AdsAttrs=new int[]{2130771974,2130771975,2130771976};Styleable.FontFamily=new int[]{2130771977,2130771978,2130771979,2130771980,2130771981,
2130771982};Styleable.FontFamilyFont=new int[]{0x01010532,0x01010533,0x0101053f,2130771983,2130771984,2130771985};Styleable.LoadingImageView=new int[]{
2130771968,2130771969,2130771970};Styleable.SignInButton=new int[]{2130771971,2130771972,2130771973};global::Android.Runtime.ResourceIdManager.UpdateIdValues();
}private Styleable(){}}}}
