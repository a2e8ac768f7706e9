/// <summary>
/// Gives each named sprite a fixed uint number, and gives each animation an ordered list of its
/// frame numbers. The numbers fall in two ranges that cannot overlap: small ids from 1 to 114, and
/// packed ids from 65536 upward. Each packed id equals high * 65536 + middle * 256 + low. The
/// middle and low parts each run from 0 to 7, and the middle part steps fastest. For each animation
/// there is one constant per frame, followed by a static array that repeats the same values in
/// frame order. The class has no methods. Its only state is these values, ending with three int
/// constants.
/// </summary>
public class sprite
{
	/// <summary>
	/// Small ids start at 1, not 0, and rise by one with each declaration up to 114, with no value
	/// repeated. C# copies const values into every compiled caller. If one is renumbered, all code
	/// that reads it must be rebuilt, or that code keeps the old number.
	/// </summary>
	public const uint atlas_1 = 1u;

	public const uint atlas_2 = 2u;

	public const uint atlas_3 = 3u;

	public const uint atlas_4 = 4u;

	public const uint atlas_5 = 5u;

	public const uint atlas_6 = 6u;

	public const uint atlas_7 = 7u;

	/// <summary>
	/// The numbering carries straight on from atlas_7 with no gap. The seven atlas constants are
	/// simply the first entries of the single 1-to-114 sequence, not a separate range.
	/// </summary>
	public const uint background_blue = 8u;

	public const uint background_hexo = 9u;

	public const uint backgrund_blue_coins = 10u;

	public const uint cloud_stars = 11u;

	public const uint cloud_stars_green = 12u;

	public const uint cloud_stars_red = 13u;

	/// <summary>
	/// The ray and its root get adjacent ids, 14 and 15. No code here links them, so a caller that
	/// needs both must name each one.
	/// </summary>
	public const uint findmove_ray = 14u;

	public const uint findmove_ray_root = 15u;

	public const uint gui_background_strip = 16u;

	public const uint gui_border = 17u;

	public const uint gui_button_icon = 18u;

	public const uint gui_button_icon_left = 19u;

	public const uint gui_button_icon_square = 20u;

	public const uint gui_button_level_star = 21u;

	public const uint gui_button_level_star_empty = 22u;

	public const uint gui_button_text = 23u;

	/// <summary>
	/// The gui_ entries run from 16 to 81 as one unbroken block. Adding one in the middle means
	/// renumbering every later small id by hand, because each number is a separate literal.
	/// </summary>
	public const uint gui_circle = 24u;

	public const uint gui_data_time = 25u;

	public const uint gui_element_checkmark_cheked = 26u;

	public const uint gui_element_checkmark_empty = 27u;

	public const uint gui_hexagon = 28u;

	public const uint gui_icon_cancel = 29u;

	public const uint gui_icon_coin = 30u;

	public const uint gui_icon_dislike = 31u;

	public const uint gui_icon_dislike_ok = 32u;

	public const uint gui_icon_editor = 33u;

	public const uint gui_icon_exit = 34u;

	public const uint gui_icon_findmove = 35u;

	public const uint gui_icon_global = 36u;

	public const uint gui_icon_go = 37u;

	public const uint gui_icon_like = 38u;

	public const uint gui_icon_like_ok = 39u;

	public const uint gui_icon_lock = 40u;

	public const uint gui_icon_loot = 41u;

	public const uint gui_icon_menu = 42u;

	public const uint gui_icon_next = 43u;

	/// <summary>
	/// Ids stay dense here as elsewhere. Code that sizes a table by the highest small id can index
	/// it directly with any of these values, as long as index 0 is left unused.
	/// </summary>
	public const uint gui_icon_ok = 44u;

	public const uint gui_icon_options = 45u;

	public const uint gui_icon_play = 46u;

	public const uint gui_icon_plus = 47u;

	public const uint gui_icon_popup_menu = 48u;

	public const uint gui_icon_prev = 49u;

	public const uint gui_icon_reload = 50u;

	public const uint gui_icon_sandbox = 51u;

	public const uint gui_icon_seeds = 52u;

	public const uint gui_icon_show_all = 53u;

	public const uint gui_icon_show_filter = 54u;

	public const uint gui_icon_stepundo = 55u;

	public const uint gui_icon_stone = 56u;

	public const uint gui_icon_store = 57u;

	/// <summary>
	/// Every small id is below 256, so all of them are smaller than the first packed id, 65536. A
	/// single uint can be tested against 65536 to tell which range it belongs to.
	/// </summary>
	public const uint gui_level_info = 58u;

	public const uint gui_level_messageBox = 59u;

	public const uint gui_level_view_global = 60u;

	public const uint gui_lootpanel = 61u;

	public const uint gui_matrix = 62u;

	public const uint gui_menu_caption = 63u;

	public const uint gui_pagination = 64u;

	public const uint gui_pagination_active = 65u;

	public const uint gui_panel_coins = 66u;

	public const uint gui_panel_time = 67u;

	public const uint gui_panel_title = 68u;

	public const uint gui_point = 69u;

	public const uint gui_purchase = 70u;

	public const uint gui_ribbon_left = 71u;

	public const uint gui_roulette_panel = 72u;

	public const uint gui_scrollVertical_margin = 73u;

	public const uint gui_tab = 74u;

	/// <summary>
	/// The window panels take 75 to 81, with the title panel last at 81. The next small id, 82,
	/// goes to map_background.
	/// </summary>
	public const uint gui_window_panel_a = 75u;

	public const uint gui_window_panel_b = 76u;

	public const uint gui_window_panel_box = 77u;

	public const uint gui_window_panel_c = 78u;

	public const uint gui_window_panel_d = 79u;

	public const uint gui_window_panel_e = 80u;

	public const uint gui_window_panel_title_a = 81u;

	/// <summary>
	/// map_background follows the last gui_ entry directly. Each id is one more than the one
	/// declared before it, and that holds for the whole 1-to-114 block.
	/// </summary>
	public const uint map_background = 82u;

	public const uint menu_cloud_1 = 83u;

	public const uint menu_cloud_2 = 84u;

	public const uint menu_cloud_3 = 85u;

	public const uint menu_cloud_4 = 86u;

	public const uint menu_cloud_5 = 87u;

	public const uint menu_cloud_6 = 88u;

	public const uint menu_cloud_7 = 89u;

	/// <summary>
	/// The two mobile entries take 90 and 91. Like every small id, they carry no packed parts, and
	/// dividing them by 65536 gives 0.
	/// </summary>
	public const uint mobile_appstore = 90u;

	public const uint mobile_googleplay = 91u;

	/// <summary>
	/// The particle_ entries fill 92 to 109, and the single entry particles follows at 110.
	/// </summary>
	public const uint particle_explosion = 92u;

	public const uint particle_explosionPoint = 93u;

	public const uint particle_flameSmokeA = 94u;

	public const uint particle_flameSmokeB = 95u;

	public const uint particle_flameSmokeC = 96u;

	public const uint particle_flameSmokeD = 97u;

	public const uint particle_flashA = 98u;

	public const uint particle_flashB = 99u;

	public const uint particle_flashC = 100u;

	public const uint particle_flashD = 101u;

	public const uint particle_point = 102u;

	public const uint particle_roundSparks = 103u;

	public const uint particle_shockwave = 104u;

	public const uint particle_smokeTrailsA = 105u;

	public const uint particle_smokeTrailsB = 106u;

	public const uint particle_smokeTrailsC = 107u;

	public const uint particle_sparks = 108u;

	public const uint particle_sparks_normal = 109u;

	public const uint particles = 110u;

	/// <summary>
	/// The primitives take 111 to 113. This leaves only wooden_ray, at 114, to close the small
	/// range.
	/// </summary>
	public const uint primitives_circle = 111u;

	public const uint primitives_halfCircle = 112u;

	public const uint primitives_lightningSegment = 113u;

	/// <summary>
	/// This is the highest small id, 114. The count and maxNumber constants at the end of the class
	/// both equal it, and they stay equal only if all three are edited together.
	/// </summary>
	public const uint wooden_ray = 114u;

	/// <summary>
	/// First packed id: 65536 = 1 * 65536 + 0 * 256 + 0. Each following id adds 256, so
	/// aa_gui_digit_1 is 65792 and aa_gui_digit_7 is 65536 + 7 * 256 = 67328.
	/// </summary>
	public const uint aa_gui_digit_0 = 65536u;

	public const uint aa_gui_digit_1 = 65792u;

	public const uint aa_gui_digit_2 = 66048u;

	public const uint aa_gui_digit_3 = 66304u;

	public const uint aa_gui_digit_4 = 66560u;

	public const uint aa_gui_digit_5 = 66816u;

	public const uint aa_gui_digit_6 = 67072u;

	public const uint aa_gui_digit_7 = 67328u;

	/// <summary>
	/// After the middle part reaches 7, it resets to 0 and the low part rises by 1. That gives
	/// 65536 + 0 * 256 + 1 = 65537 here and 65793 for digit 9. Packed ids in declaration order are
	/// therefore not in ascending numeric order.
	/// </summary>
	public const uint aa_gui_digit_8 = 65537u;

	public const uint aa_gui_digit_9 = 65793u;

	/// <summary>
	/// 66049 = 65536 + 2 * 256 + 1: high part 1, middle 2, low 1. This continues the same count
	/// straight on from the last digit.
	/// </summary>
	public const uint background_screen = 66049u;

	public const uint candy_green = 66305u;

	public const uint candy_green_center = 66561u;

	public const uint candy_orange = 66817u;

	public const uint candy_orange_center = 67073u;

	public const uint candy_pink = 67329u;

	/// <summary>
	/// 65538 is again a wrap point. candy_pink at 67329 has middle 7 and low 1, so the next id
	/// drops to middle 0 with low 2.
	/// </summary>
	public const uint candy_pink_center = 65538u;

	public const uint candy_red = 65794u;

	public const uint candy_red_center = 66050u;

	public const uint candy_yellow = 66306u;

	public const uint candy_yellow_center = 66562u;

	public const uint cell_fails = 66818u;

	public const uint cell_fails_dead = 67074u;

	/// <summary>
	/// The three coins_ ids straddle a wrap: 67330 is (7, 2), then 65539 is (0, 3) and 65795 is (1,
	/// 3).
	/// </summary>
	public const uint coins_a = 67330u;

	public const uint coins_b = 65539u;

	public const uint coins_c = 65795u;

	public const uint energy_cell = 66051u;

	/// <summary>
	/// First blue explosion frame: 66307 = 65536 + 3 * 256 + 3. The frames take consecutive packed
	/// ids in frame order.
	/// </summary>
	public const uint explo_fx_blue_frame0 = 66307u;

	public const uint explo_fx_blue_frame1 = 66563u;

	public const uint explo_fx_blue_frame2 = 66819u;

	public const uint explo_fx_blue_frame3 = 67075u;

	public const uint explo_fx_blue_frame4 = 67331u;

	/// <summary>
	/// Frame 4 was 67331, with middle 7 and low 3, so frame 5 wraps to middle 0 and low 4: 65536 +
	/// 4 = 65540.
	/// </summary>
	public const uint explo_fx_blue_frame5 = 65540u;

	public const uint explo_fx_blue_frame6 = 65796u;

	public const uint explo_fx_blue_frame7 = 66052u;

	public const uint explo_fx_blue_frame8 = 66308u;

	public const uint explo_fx_blue_frame9 = 66564u;

	public const uint explo_fx_blue_frame10 = 66820u;

	public const uint explo_fx_blue_frame11 = 67076u;

	public const uint explo_fx_blue_frame12 = 67332u;

	public const uint explo_fx_blue_frame13 = 65541u;

	public const uint explo_fx_blue_frame14 = 65797u;

	public const uint explo_fx_blue_frame15 = 66053u;

	public const uint explo_fx_blue_frame16 = 66309u;

	public const uint explo_fx_blue_frame17 = 66565u;

	public const uint explo_fx_blue_frame18 = 66821u;

	public const uint explo_fx_blue_frame19 = 67077u;

	/// <summary>
	/// This array repeats frames 0 to 19 as 20 literals in the same order, so index i gives the
	/// value of explo_fx_blue_frame i. Any index outside 0 to 19 throws IndexOutOfRangeException.
	/// The literals do not refer to the constants, so a changed constant must also be changed here.
	/// readonly fixes only the reference; elements can still be assigned, and all users share this
	/// one array.
	/// </summary>
	public static readonly uint[] explo_fx_blue = new uint[]
	{
		66307u,
		66563u,
		66819u,
		67075u,
		67331u,
		65540u,
		65796u,
		66052u,
		66308u,
		66564u,
		66820u,
		67076u,
		67332u,
		65541u,
		65797u,
		66053u,
		66309u,
		66565u,
		66821u,
		67077u
	};

	/// <summary>
	/// 67333 = 65536 + 7 * 256 + 5. This single entry sits between two animations, so the packed
	/// ids of one animation need not follow straight on from another's.
	/// </summary>
	public const uint findmove_node = 67333u;

	/// <summary>
	/// 65542 has middle 0 and low 6, the next value after findmove_node's (7, 5).
	/// </summary>
	public const uint fx_blobs_1_frame0 = 65542u;

	public const uint fx_blobs_1_frame1 = 65798u;

	public const uint fx_blobs_1_frame2 = 66054u;

	public const uint fx_blobs_1_frame3 = 66310u;

	public const uint fx_blobs_1_frame4 = 66566u;

	public const uint fx_blobs_1_frame5 = 66822u;

	public const uint fx_blobs_1_frame6 = 67078u;

	public const uint fx_blobs_1_frame7 = 67334u;

	public const uint fx_blobs_1_frame8 = 65543u;

	public const uint fx_blobs_1_frame9 = 65799u;

	public const uint fx_blobs_1_frame10 = 66055u;

	public const uint fx_blobs_1_frame11 = 66311u;

	public const uint fx_blobs_1_frame12 = 66567u;

	public const uint fx_blobs_1_frame13 = 66823u;

	public const uint fx_blobs_1_frame14 = 67079u;

	public const uint fx_blobs_1_frame15 = 67335u;

	/// <summary>
	/// Frame 15 took 67335, where middle and low are both 7, the last of the 64 combinations under
	/// high part 1. This frame therefore moves to high part 2 with both parts reset: 2 * 65536 =
	/// 131072.
	/// </summary>
	public const uint fx_blobs_1_frame16 = 131072u;

	public const uint fx_blobs_1_frame17 = 131328u;

	public const uint fx_blobs_1_frame18 = 131584u;

	public const uint fx_blobs_1_frame19 = 131840u;

	public const uint fx_blobs_1_frame20 = 132096u;

	public const uint fx_blobs_1_frame21 = 132352u;

	public const uint fx_blobs_1_frame22 = 132608u;

	public const uint fx_blobs_1_frame23 = 132864u;

	public const uint fx_blobs_1_frame24 = 131073u;

	public const uint fx_blobs_1_frame25 = 131329u;

	public const uint fx_blobs_1_frame26 = 131585u;

	public const uint fx_blobs_1_frame27 = 131841u;

	public const uint fx_blobs_1_frame28 = 132097u;

	public const uint fx_blobs_1_frame29 = 132353u;

	public const uint fx_blobs_1_frame30 = 132609u;

	public const uint fx_blobs_1_frame31 = 132865u;

	public const uint fx_blobs_1_frame32 = 131074u;

	public const uint fx_blobs_1_frame33 = 131330u;

	public const uint fx_blobs_1_frame34 = 131586u;

	public const uint fx_blobs_1_frame35 = 131842u;

	public const uint fx_blobs_1_frame36 = 132098u;

	public const uint fx_blobs_1_frame37 = 132354u;

	public const uint fx_blobs_1_frame38 = 132610u;

	public const uint fx_blobs_1_frame39 = 132866u;

	public const uint fx_blobs_1_frame40 = 131075u;

	/// <summary>
	/// 41 entries, frames 0 to 40, spanning high parts 1 and 2. One animation's ids can cross a
	/// high-part boundary, so the high part alone does not identify an animation.
	/// </summary>
	public static readonly uint[] fx_blobs_1 = new uint[]
	{
		65542u,
		65798u,
		66054u,
		66310u,
		66566u,
		66822u,
		67078u,
		67334u,
		65543u,
		65799u,
		66055u,
		66311u,
		66567u,
		66823u,
		67079u,
		67335u,
		131072u,
		131328u,
		131584u,
		131840u,
		132096u,
		132352u,
		132608u,
		132864u,
		131073u,
		131329u,
		131585u,
		131841u,
		132097u,
		132353u,
		132609u,
		132865u,
		131074u,
		131330u,
		131586u,
		131842u,
		132098u,
		132354u,
		132610u,
		132866u,
		131075u
	};

	/// <summary>
	/// 131331 = 131072 + 1 * 256 + 3, continuing directly after fx_blobs_1_frame40 at (0, 3).
	/// </summary>
	public const uint fx_blobs_15_frame0 = 131331u;

	public const uint fx_blobs_15_frame1 = 131587u;

	public const uint fx_blobs_15_frame2 = 131843u;

	public const uint fx_blobs_15_frame3 = 132099u;

	public const uint fx_blobs_15_frame4 = 132355u;

	public const uint fx_blobs_15_frame5 = 132611u;

	public const uint fx_blobs_15_frame6 = 132867u;

	public const uint fx_blobs_15_frame7 = 131076u;

	public const uint fx_blobs_15_frame8 = 131332u;

	public const uint fx_blobs_15_frame9 = 131588u;

	public const uint fx_blobs_15_frame10 = 131844u;

	public const uint fx_blobs_15_frame11 = 132100u;

	public const uint fx_blobs_15_frame12 = 132356u;

	public const uint fx_blobs_15_frame13 = 132612u;

	public const uint fx_blobs_15_frame14 = 132868u;

	public const uint fx_blobs_15_frame15 = 131077u;

	public const uint fx_blobs_15_frame16 = 131333u;

	public const uint fx_blobs_15_frame17 = 131589u;

	public const uint fx_blobs_15_frame18 = 131845u;

	public const uint fx_blobs_15_frame19 = 132101u;

	public const uint fx_blobs_15_frame20 = 132357u;

	public const uint fx_blobs_15_frame21 = 132613u;

	public const uint fx_blobs_15_frame22 = 132869u;

	public const uint fx_blobs_15_frame23 = 131078u;

	public const uint fx_blobs_15_frame24 = 131334u;

	public const uint fx_blobs_15_frame25 = 131590u;

	public const uint fx_blobs_15_frame26 = 131846u;

	public const uint fx_blobs_15_frame27 = 132102u;

	public const uint fx_blobs_15_frame28 = 132358u;

	public const uint fx_blobs_15_frame29 = 132614u;

	public const uint fx_blobs_15_frame30 = 132870u;

	public const uint fx_blobs_15_frame31 = 131079u;

	public const uint fx_blobs_15_frame32 = 131335u;

	public const uint fx_blobs_15_frame33 = 131591u;

	public const uint fx_blobs_15_frame34 = 131847u;

	public const uint fx_blobs_15_frame35 = 132103u;

	public const uint fx_blobs_15_frame36 = 132359u;

	public const uint fx_blobs_15_frame37 = 132615u;

	public const uint fx_blobs_15_frame38 = 132871u;

	/// <summary>
	/// Frame 38 used 132871, which is (7, 7) under high part 2. Frame 39 therefore opens high part
	/// 3 at 3 * 65536 = 196608.
	/// </summary>
	public const uint fx_blobs_15_frame39 = 196608u;

	public const uint fx_blobs_15_frame40 = 196864u;

	public const uint fx_blobs_15_frame41 = 197120u;

	/// <summary>
	/// 42 entries, frames 0 to 41, split across high parts 2 and 3. The array order must match
	/// frame order, not numeric order, because the values drop back at each wrap.
	/// </summary>
	public static readonly uint[] fx_blobs_15 = new uint[]
	{
		131331u,
		131587u,
		131843u,
		132099u,
		132355u,
		132611u,
		132867u,
		131076u,
		131332u,
		131588u,
		131844u,
		132100u,
		132356u,
		132612u,
		132868u,
		131077u,
		131333u,
		131589u,
		131845u,
		132101u,
		132357u,
		132613u,
		132869u,
		131078u,
		131334u,
		131590u,
		131846u,
		132102u,
		132358u,
		132614u,
		132870u,
		131079u,
		131335u,
		131591u,
		131847u,
		132103u,
		132359u,
		132615u,
		132871u,
		196608u,
		196864u,
		197120u
	};

	/// <summary>
	/// 197376 = 196608 + 3 * 256, middle 3 and low 0, following frame 41 of the previous animation
	/// at (2, 0).
	/// </summary>
	public const uint fx_blobs_18_frame0 = 197376u;

	public const uint fx_blobs_18_frame1 = 197632u;

	public const uint fx_blobs_18_frame2 = 197888u;

	public const uint fx_blobs_18_frame3 = 198144u;

	public const uint fx_blobs_18_frame4 = 198400u;

	public const uint fx_blobs_18_frame5 = 196609u;

	public const uint fx_blobs_18_frame6 = 196865u;

	public const uint fx_blobs_18_frame7 = 197121u;

	public const uint fx_blobs_18_frame8 = 197377u;

	public const uint fx_blobs_18_frame9 = 197633u;

	/// <summary>
	/// Ten entries, frames 0 to 9, the shortest frame list in the class. Indices above 9 throw.
	/// </summary>
	public static readonly uint[] fx_blobs_18 = new uint[]
	{
		197376u,
		197632u,
		197888u,
		198144u,
		198400u,
		196609u,
		196865u,
		197121u,
		197377u,
		197633u
	};

	/// <summary>
	/// These ids come after fx_blobs_18, so numbers follow declaration order, not the number in the
	/// name. 197889 = 196608 + 5 * 256 + 1.
	/// </summary>
	public const uint fx_blobs_2_frame0 = 197889u;

	public const uint fx_blobs_2_frame1 = 198145u;

	public const uint fx_blobs_2_frame2 = 198401u;

	public const uint fx_blobs_2_frame3 = 196610u;

	public const uint fx_blobs_2_frame4 = 196866u;

	public const uint fx_blobs_2_frame5 = 197122u;

	public const uint fx_blobs_2_frame6 = 197378u;

	public const uint fx_blobs_2_frame7 = 197634u;

	public const uint fx_blobs_2_frame8 = 197890u;

	public const uint fx_blobs_2_frame9 = 198146u;

	public const uint fx_blobs_2_frame10 = 198402u;

	public const uint fx_blobs_2_frame11 = 196611u;

	public const uint fx_blobs_2_frame12 = 196867u;

	public const uint fx_blobs_2_frame13 = 197123u;

	public const uint fx_blobs_2_frame14 = 197379u;

	public const uint fx_blobs_2_frame15 = 197635u;

	public const uint fx_blobs_2_frame16 = 197891u;

	public const uint fx_blobs_2_frame17 = 198147u;

	public const uint fx_blobs_2_frame18 = 198403u;

	public const uint fx_blobs_2_frame19 = 196612u;

	public const uint fx_blobs_2_frame20 = 196868u;

	public const uint fx_blobs_2_frame21 = 197124u;

	public const uint fx_blobs_2_frame22 = 197380u;

	public const uint fx_blobs_2_frame23 = 197636u;

	public const uint fx_blobs_2_frame24 = 197892u;

	public const uint fx_blobs_2_frame25 = 198148u;

	public const uint fx_blobs_2_frame26 = 198404u;

	public const uint fx_blobs_2_frame27 = 196613u;

	public const uint fx_blobs_2_frame28 = 196869u;

	public const uint fx_blobs_2_frame29 = 197125u;

	public const uint fx_blobs_2_frame30 = 197381u;

	public const uint fx_blobs_2_frame31 = 197637u;

	public const uint fx_blobs_2_frame32 = 197893u;

	public const uint fx_blobs_2_frame33 = 198149u;

	public const uint fx_blobs_2_frame34 = 198405u;

	public const uint fx_blobs_2_frame35 = 196614u;

	public const uint fx_blobs_2_frame36 = 196870u;

	public const uint fx_blobs_2_frame37 = 197126u;

	public const uint fx_blobs_2_frame38 = 197382u;

	public const uint fx_blobs_2_frame39 = 197638u;

	public const uint fx_blobs_2_frame40 = 197894u;

	/// <summary>
	/// 41 entries, frames 0 to 40, all under high part 3. It has the same length as fx_blobs_1 but
	/// shares no values with it.
	/// </summary>
	public static readonly uint[] fx_blobs_2 = new uint[]
	{
		197889u,
		198145u,
		198401u,
		196610u,
		196866u,
		197122u,
		197378u,
		197634u,
		197890u,
		198146u,
		198402u,
		196611u,
		196867u,
		197123u,
		197379u,
		197635u,
		197891u,
		198147u,
		198403u,
		196612u,
		196868u,
		197124u,
		197380u,
		197636u,
		197892u,
		198148u,
		198404u,
		196613u,
		196869u,
		197125u,
		197381u,
		197637u,
		197893u,
		198149u,
		198405u,
		196614u,
		196870u,
		197126u,
		197382u,
		197638u,
		197894u
	};

	/// <summary>
	/// 198150 = 196608 + 6 * 256 + 6. Two frames later the low part reaches 7, leaving few ids
	/// before high part 3 runs out.
	/// </summary>
	public const uint fx_blobs_4_frame0 = 198150u;

	public const uint fx_blobs_4_frame1 = 198406u;

	public const uint fx_blobs_4_frame2 = 196615u;

	public const uint fx_blobs_4_frame3 = 196871u;

	public const uint fx_blobs_4_frame4 = 197127u;

	public const uint fx_blobs_4_frame5 = 197383u;

	public const uint fx_blobs_4_frame6 = 197639u;

	public const uint fx_blobs_4_frame7 = 197895u;

	public const uint fx_blobs_4_frame8 = 198151u;

	public const uint fx_blobs_4_frame9 = 198407u;

	/// <summary>
	/// Frame 9 was 198407, which is (7, 7) under high part 3, so this frame starts high part 4 at 4
	/// * 65536 = 262144.
	/// </summary>
	public const uint fx_blobs_4_frame10 = 262144u;

	public const uint fx_blobs_4_frame11 = 262400u;

	public const uint fx_blobs_4_frame12 = 262656u;

	public const uint fx_blobs_4_frame13 = 262912u;

	public const uint fx_blobs_4_frame14 = 263168u;

	public const uint fx_blobs_4_frame15 = 263424u;

	public const uint fx_blobs_4_frame16 = 263680u;

	public const uint fx_blobs_4_frame17 = 263936u;

	public const uint fx_blobs_4_frame18 = 262145u;

	public const uint fx_blobs_4_frame19 = 262401u;

	public const uint fx_blobs_4_frame20 = 262657u;

	public const uint fx_blobs_4_frame21 = 262913u;

	/// <summary>
	/// 22 entries, frames 0 to 9 under high part 3 and frames 10 to 21 under high part 4.
	/// </summary>
	public static readonly uint[] fx_blobs_4 = new uint[]
	{
		198150u,
		198406u,
		196615u,
		196871u,
		197127u,
		197383u,
		197639u,
		197895u,
		198151u,
		198407u,
		262144u,
		262400u,
		262656u,
		262912u,
		263168u,
		263424u,
		263680u,
		263936u,
		262145u,
		262401u,
		262657u,
		262913u
	};

	/// <summary>
	/// 263169 = 262144 + 4 * 256 + 1, continuing after fx_blobs_4_frame21 at (3, 1).
	/// </summary>
	public const uint fx_blobs_5_frame0 = 263169u;

	public const uint fx_blobs_5_frame1 = 263425u;

	public const uint fx_blobs_5_frame2 = 263681u;

	public const uint fx_blobs_5_frame3 = 263937u;

	public const uint fx_blobs_5_frame4 = 262146u;

	public const uint fx_blobs_5_frame5 = 262402u;

	public const uint fx_blobs_5_frame6 = 262658u;

	public const uint fx_blobs_5_frame7 = 262914u;

	public const uint fx_blobs_5_frame8 = 263170u;

	public const uint fx_blobs_5_frame9 = 263426u;

	public const uint fx_blobs_5_frame10 = 263682u;

	public const uint fx_blobs_5_frame11 = 263938u;

	public const uint fx_blobs_5_frame12 = 262147u;

	public const uint fx_blobs_5_frame13 = 262403u;

	public const uint fx_blobs_5_frame14 = 262659u;

	public const uint fx_blobs_5_frame15 = 262915u;

	public const uint fx_blobs_5_frame16 = 263171u;

	public const uint fx_blobs_5_frame17 = 263427u;

	public const uint fx_blobs_5_frame18 = 263683u;

	public const uint fx_blobs_5_frame19 = 263939u;

	public const uint fx_blobs_5_frame20 = 262148u;

	public const uint fx_blobs_5_frame21 = 262404u;

	public const uint fx_blobs_5_frame22 = 262660u;

	public const uint fx_blobs_5_frame23 = 262916u;

	public const uint fx_blobs_5_frame24 = 263172u;

	public const uint fx_blobs_5_frame25 = 263428u;

	public const uint fx_blobs_5_frame26 = 263684u;

	public const uint fx_blobs_5_frame27 = 263940u;

	public const uint fx_blobs_5_frame28 = 262149u;

	public const uint fx_blobs_5_frame29 = 262405u;

	public const uint fx_blobs_5_frame30 = 262661u;

	public const uint fx_blobs_5_frame31 = 262917u;

	public const uint fx_blobs_5_frame32 = 263173u;

	/// <summary>
	/// 33 entries, frames 0 to 32, all under high part 4.
	/// </summary>
	public static readonly uint[] fx_blobs_5 = new uint[]
	{
		263169u,
		263425u,
		263681u,
		263937u,
		262146u,
		262402u,
		262658u,
		262914u,
		263170u,
		263426u,
		263682u,
		263938u,
		262147u,
		262403u,
		262659u,
		262915u,
		263171u,
		263427u,
		263683u,
		263939u,
		262148u,
		262404u,
		262660u,
		262916u,
		263172u,
		263428u,
		263684u,
		263940u,
		262149u,
		262405u,
		262661u,
		262917u,
		263173u
	};

	/// <summary>
	/// 263429 = 262144 + 5 * 256 + 5, directly after fx_blobs_5_frame32 at (4, 5).
	/// </summary>
	public const uint fx_blobs_8_frame0 = 263429u;

	public const uint fx_blobs_8_frame1 = 263685u;

	public const uint fx_blobs_8_frame2 = 263941u;

	public const uint fx_blobs_8_frame3 = 262150u;

	public const uint fx_blobs_8_frame4 = 262406u;

	public const uint fx_blobs_8_frame5 = 262662u;

	public const uint fx_blobs_8_frame6 = 262918u;

	public const uint fx_blobs_8_frame7 = 263174u;

	public const uint fx_blobs_8_frame8 = 263430u;

	public const uint fx_blobs_8_frame9 = 263686u;

	public const uint fx_blobs_8_frame10 = 263942u;

	public const uint fx_blobs_8_frame11 = 262151u;

	public const uint fx_blobs_8_frame12 = 262407u;

	public const uint fx_blobs_8_frame13 = 262663u;

	public const uint fx_blobs_8_frame14 = 262919u;

	public const uint fx_blobs_8_frame15 = 263175u;

	public const uint fx_blobs_8_frame16 = 263431u;

	public const uint fx_blobs_8_frame17 = 263687u;

	public const uint fx_blobs_8_frame18 = 263943u;

	/// <summary>
	/// Frame 18 reached 263943, which is (7, 7) under high part 4, so frame 19 opens high part 5 at
	/// 5 * 65536 = 327680.
	/// </summary>
	public const uint fx_blobs_8_frame19 = 327680u;

	public const uint fx_blobs_8_frame20 = 327936u;

	public const uint fx_blobs_8_frame21 = 328192u;

	public const uint fx_blobs_8_frame22 = 328448u;

	public const uint fx_blobs_8_frame23 = 328704u;

	public const uint fx_blobs_8_frame24 = 328960u;

	public const uint fx_blobs_8_frame25 = 329216u;

	public const uint fx_blobs_8_frame26 = 329472u;

	public const uint fx_blobs_8_frame27 = 327681u;

	public const uint fx_blobs_8_frame28 = 327937u;

	public const uint fx_blobs_8_frame29 = 328193u;

	public const uint fx_blobs_8_frame30 = 328449u;

	public const uint fx_blobs_8_frame31 = 328705u;

	/// <summary>
	/// 32 entries, frames 0 to 31: frames 0 to 18 under high part 4 and frames 19 to 31 under high
	/// part 5.
	/// </summary>
	public static readonly uint[] fx_blobs_8 = new uint[]
	{
		263429u,
		263685u,
		263941u,
		262150u,
		262406u,
		262662u,
		262918u,
		263174u,
		263430u,
		263686u,
		263942u,
		262151u,
		262407u,
		262663u,
		262919u,
		263175u,
		263431u,
		263687u,
		263943u,
		327680u,
		327936u,
		328192u,
		328448u,
		328704u,
		328960u,
		329216u,
		329472u,
		327681u,
		327937u,
		328193u,
		328449u,
		328705u
	};

	/// <summary>
	/// 328961 = 327680 + 5 * 256 + 1, following fx_blobs_8_frame31 at (4, 1).
	/// </summary>
	public const uint fx_shapes_10_frame0 = 328961u;

	public const uint fx_shapes_10_frame1 = 329217u;

	public const uint fx_shapes_10_frame2 = 329473u;

	public const uint fx_shapes_10_frame3 = 327682u;

	public const uint fx_shapes_10_frame4 = 327938u;

	public const uint fx_shapes_10_frame5 = 328194u;

	public const uint fx_shapes_10_frame6 = 328450u;

	public const uint fx_shapes_10_frame7 = 328706u;

	public const uint fx_shapes_10_frame8 = 328962u;

	public const uint fx_shapes_10_frame9 = 329218u;

	public const uint fx_shapes_10_frame10 = 329474u;

	public const uint fx_shapes_10_frame11 = 327683u;

	public const uint fx_shapes_10_frame12 = 327939u;

	public const uint fx_shapes_10_frame13 = 328195u;

	public const uint fx_shapes_10_frame14 = 328451u;

	public const uint fx_shapes_10_frame15 = 328707u;

	public const uint fx_shapes_10_frame16 = 328963u;

	public const uint fx_shapes_10_frame17 = 329219u;

	public const uint fx_shapes_10_frame18 = 329475u;

	public const uint fx_shapes_10_frame19 = 327684u;

	public const uint fx_shapes_10_frame20 = 327940u;

	public const uint fx_shapes_10_frame21 = 328196u;

	public const uint fx_shapes_10_frame22 = 328452u;

	public const uint fx_shapes_10_frame23 = 328708u;

	public const uint fx_shapes_10_frame24 = 328964u;

	public const uint fx_shapes_10_frame25 = 329220u;

	public const uint fx_shapes_10_frame26 = 329476u;

	public const uint fx_shapes_10_frame27 = 327685u;

	public const uint fx_shapes_10_frame28 = 327941u;

	public const uint fx_shapes_10_frame29 = 328197u;

	public const uint fx_shapes_10_frame30 = 328453u;

	public const uint fx_shapes_10_frame31 = 328709u;

	public const uint fx_shapes_10_frame32 = 328965u;

	public const uint fx_shapes_10_frame33 = 329221u;

	public const uint fx_shapes_10_frame34 = 329477u;

	public const uint fx_shapes_10_frame35 = 327686u;

	public const uint fx_shapes_10_frame36 = 327942u;

	public const uint fx_shapes_10_frame37 = 328198u;

	public const uint fx_shapes_10_frame38 = 328454u;

	public const uint fx_shapes_10_frame39 = 328710u;

	public const uint fx_shapes_10_frame40 = 328966u;

	public const uint fx_shapes_10_frame41 = 329222u;

	public const uint fx_shapes_10_frame42 = 329478u;

	public const uint fx_shapes_10_frame43 = 327687u;

	public const uint fx_shapes_10_frame44 = 327943u;

	public const uint fx_shapes_10_frame45 = 328199u;

	/// <summary>
	/// 46 entries, frames 0 to 45, the longest frame list here. Code that loops over it should use
	/// its Length rather than a fixed number.
	/// </summary>
	public static readonly uint[] fx_shapes_10 = new uint[]
	{
		328961u,
		329217u,
		329473u,
		327682u,
		327938u,
		328194u,
		328450u,
		328706u,
		328962u,
		329218u,
		329474u,
		327683u,
		327939u,
		328195u,
		328451u,
		328707u,
		328963u,
		329219u,
		329475u,
		327684u,
		327940u,
		328196u,
		328452u,
		328708u,
		328964u,
		329220u,
		329476u,
		327685u,
		327941u,
		328197u,
		328453u,
		328709u,
		328965u,
		329221u,
		329477u,
		327686u,
		327942u,
		328198u,
		328454u,
		328710u,
		328966u,
		329222u,
		329478u,
		327687u,
		327943u,
		328199u
	};

	/// <summary>
	/// 328455 = 327680 + 3 * 256 + 7, so only five ids remain before this animation crosses into
	/// high part 6.
	/// </summary>
	public const uint fx_shapes_14_frame0 = 328455u;

	public const uint fx_shapes_14_frame1 = 328711u;

	public const uint fx_shapes_14_frame2 = 328967u;

	public const uint fx_shapes_14_frame3 = 329223u;

	public const uint fx_shapes_14_frame4 = 329479u;

	/// <summary>
	/// Frame 4 used 329479, which is (7, 7) under high part 5, so frame 5 starts high part 6 at 6 *
	/// 65536 = 393216.
	/// </summary>
	public const uint fx_shapes_14_frame5 = 393216u;

	public const uint fx_shapes_14_frame6 = 393472u;

	public const uint fx_shapes_14_frame7 = 393728u;

	public const uint fx_shapes_14_frame8 = 393984u;

	public const uint fx_shapes_14_frame9 = 394240u;

	public const uint fx_shapes_14_frame10 = 394496u;

	public const uint fx_shapes_14_frame11 = 394752u;

	public const uint fx_shapes_14_frame12 = 395008u;

	public const uint fx_shapes_14_frame13 = 393217u;

	public const uint fx_shapes_14_frame14 = 393473u;

	public const uint fx_shapes_14_frame15 = 393729u;

	public const uint fx_shapes_14_frame16 = 393985u;

	public const uint fx_shapes_14_frame17 = 394241u;

	public const uint fx_shapes_14_frame18 = 394497u;

	public const uint fx_shapes_14_frame19 = 394753u;

	public const uint fx_shapes_14_frame20 = 395009u;

	public const uint fx_shapes_14_frame21 = 393218u;

	public const uint fx_shapes_14_frame22 = 393474u;

	public const uint fx_shapes_14_frame23 = 393730u;

	public const uint fx_shapes_14_frame24 = 393986u;

	public const uint fx_shapes_14_frame25 = 394242u;

	public const uint fx_shapes_14_frame26 = 394498u;

	public const uint fx_shapes_14_frame27 = 394754u;

	/// <summary>
	/// 28 entries, frames 0 to 27: five under high part 5 and 23 under high part 6.
	/// </summary>
	public static readonly uint[] fx_shapes_14 = new uint[]
	{
		328455u,
		328711u,
		328967u,
		329223u,
		329479u,
		393216u,
		393472u,
		393728u,
		393984u,
		394240u,
		394496u,
		394752u,
		395008u,
		393217u,
		393473u,
		393729u,
		393985u,
		394241u,
		394497u,
		394753u,
		395009u,
		393218u,
		393474u,
		393730u,
		393986u,
		394242u,
		394498u,
		394754u
	};

	/// <summary>
	/// 395010 = 393216 + 7 * 256 + 2. The very next frame wraps to (0, 3), which is 393219.
	/// </summary>
	public const uint fx_shapes_15_frame0 = 395010u;

	public const uint fx_shapes_15_frame1 = 393219u;

	public const uint fx_shapes_15_frame2 = 393475u;

	public const uint fx_shapes_15_frame3 = 393731u;

	public const uint fx_shapes_15_frame4 = 393987u;

	public const uint fx_shapes_15_frame5 = 394243u;

	public const uint fx_shapes_15_frame6 = 394499u;

	public const uint fx_shapes_15_frame7 = 394755u;

	public const uint fx_shapes_15_frame8 = 395011u;

	public const uint fx_shapes_15_frame9 = 393220u;

	public const uint fx_shapes_15_frame10 = 393476u;

	public const uint fx_shapes_15_frame11 = 393732u;

	public const uint fx_shapes_15_frame12 = 393988u;

	public const uint fx_shapes_15_frame13 = 394244u;

	public const uint fx_shapes_15_frame14 = 394500u;

	public const uint fx_shapes_15_frame15 = 394756u;

	public const uint fx_shapes_15_frame16 = 395012u;

	public const uint fx_shapes_15_frame17 = 393221u;

	public const uint fx_shapes_15_frame18 = 393477u;

	public const uint fx_shapes_15_frame19 = 393733u;

	public const uint fx_shapes_15_frame20 = 393989u;

	public const uint fx_shapes_15_frame21 = 394245u;

	public const uint fx_shapes_15_frame22 = 394501u;

	public const uint fx_shapes_15_frame23 = 394757u;

	public const uint fx_shapes_15_frame24 = 395013u;

	public const uint fx_shapes_15_frame25 = 393222u;

	public const uint fx_shapes_15_frame26 = 393478u;

	public const uint fx_shapes_15_frame27 = 393734u;

	/// <summary>
	/// 28 entries, frames 0 to 27. It is the same length as fx_shapes_14, but every value differs.
	/// </summary>
	public static readonly uint[] fx_shapes_15 = new uint[]
	{
		395010u,
		393219u,
		393475u,
		393731u,
		393987u,
		394243u,
		394499u,
		394755u,
		395011u,
		393220u,
		393476u,
		393732u,
		393988u,
		394244u,
		394500u,
		394756u,
		395012u,
		393221u,
		393477u,
		393733u,
		393989u,
		394245u,
		394501u,
		394757u,
		395013u,
		393222u,
		393478u,
		393734u
	};

	/// <summary>
	/// 393990 = 393216 + 3 * 256 + 6, directly after fx_shapes_15_frame27 at (2, 6).
	/// </summary>
	public const uint fx_shapes_3_frame0 = 393990u;

	public const uint fx_shapes_3_frame1 = 394246u;

	public const uint fx_shapes_3_frame2 = 394502u;

	public const uint fx_shapes_3_frame3 = 394758u;

	public const uint fx_shapes_3_frame4 = 395014u;

	public const uint fx_shapes_3_frame5 = 393223u;

	public const uint fx_shapes_3_frame6 = 393479u;

	public const uint fx_shapes_3_frame7 = 393735u;

	public const uint fx_shapes_3_frame8 = 393991u;

	public const uint fx_shapes_3_frame9 = 394247u;

	public const uint fx_shapes_3_frame10 = 394503u;

	public const uint fx_shapes_3_frame11 = 394759u;

	public const uint fx_shapes_3_frame12 = 395015u;

	/// <summary>
	/// Frame 12 hit 395015, which is (7, 7) under high part 6, so frame 13 opens high part 7 at 7 *
	/// 65536 = 458752.
	/// </summary>
	public const uint fx_shapes_3_frame13 = 458752u;

	public const uint fx_shapes_3_frame14 = 459008u;

	public const uint fx_shapes_3_frame15 = 459264u;

	public const uint fx_shapes_3_frame16 = 459520u;

	public const uint fx_shapes_3_frame17 = 459776u;

	public const uint fx_shapes_3_frame18 = 460032u;

	public const uint fx_shapes_3_frame19 = 460288u;

	public const uint fx_shapes_3_frame20 = 460544u;

	public const uint fx_shapes_3_frame21 = 458753u;

	/// <summary>
	/// 22 entries, frames 0 to 21: thirteen under high part 6 and nine under high part 7.
	/// </summary>
	public static readonly uint[] fx_shapes_3 = new uint[]
	{
		393990u,
		394246u,
		394502u,
		394758u,
		395014u,
		393223u,
		393479u,
		393735u,
		393991u,
		394247u,
		394503u,
		394759u,
		395015u,
		458752u,
		459008u,
		459264u,
		459520u,
		459776u,
		460032u,
		460288u,
		460544u,
		458753u
	};

	/// <summary>
	/// 459009 = 458752 + 1 * 256 + 1, following fx_shapes_3_frame21 at (0, 1).
	/// </summary>
	public const uint fx_shapes_7_frame0 = 459009u;

	public const uint fx_shapes_7_frame1 = 459265u;

	public const uint fx_shapes_7_frame2 = 459521u;

	public const uint fx_shapes_7_frame3 = 459777u;

	public const uint fx_shapes_7_frame4 = 460033u;

	public const uint fx_shapes_7_frame5 = 460289u;

	public const uint fx_shapes_7_frame6 = 460545u;

	public const uint fx_shapes_7_frame7 = 458754u;

	public const uint fx_shapes_7_frame8 = 459010u;

	public const uint fx_shapes_7_frame9 = 459266u;

	public const uint fx_shapes_7_frame10 = 459522u;

	public const uint fx_shapes_7_frame11 = 459778u;

	public const uint fx_shapes_7_frame12 = 460034u;

	public const uint fx_shapes_7_frame13 = 460290u;

	public const uint fx_shapes_7_frame14 = 460546u;

	public const uint fx_shapes_7_frame15 = 458755u;

	public const uint fx_shapes_7_frame16 = 459011u;

	public const uint fx_shapes_7_frame17 = 459267u;

	public const uint fx_shapes_7_frame18 = 459523u;

	public const uint fx_shapes_7_frame19 = 459779u;

	public const uint fx_shapes_7_frame20 = 460035u;

	public const uint fx_shapes_7_frame21 = 460291u;

	public const uint fx_shapes_7_frame22 = 460547u;

	public const uint fx_shapes_7_frame23 = 458756u;

	public const uint fx_shapes_7_frame24 = 459012u;

	public const uint fx_shapes_7_frame25 = 459268u;

	public const uint fx_shapes_7_frame26 = 459524u;

	public const uint fx_shapes_7_frame27 = 459780u;

	public const uint fx_shapes_7_frame28 = 460036u;

	public const uint fx_shapes_7_frame29 = 460292u;

	/// <summary>
	/// 30 entries, frames 0 to 29, all under high part 7.
	/// </summary>
	public static readonly uint[] fx_shapes_7 = new uint[]
	{
		459009u,
		459265u,
		459521u,
		459777u,
		460033u,
		460289u,
		460545u,
		458754u,
		459010u,
		459266u,
		459522u,
		459778u,
		460034u,
		460290u,
		460546u,
		458755u,
		459011u,
		459267u,
		459523u,
		459779u,
		460035u,
		460291u,
		460547u,
		458756u,
		459012u,
		459268u,
		459524u,
		459780u,
		460036u,
		460292u
	};

	/// <summary>
	/// The single sprites after the last animation continue the same count: 460548 is (7, 4) under
	/// high part 7, and ground_white wraps to (0, 5).
	/// </summary>
	public const uint ground_space = 460548u;

	public const uint ground_white = 458757u;

	public const uint object_stone = 459013u;

	public const uint petal_1 = 459269u;

	public const uint petal_center = 459525u;

	public const uint sky_candy = 459781u;

	public const uint tree_arrow = 460037u;

	public const uint tree_center_1 = 460293u;

	public const uint tree_center_2 = 460549u;

	/// <summary>
	/// 458758 is (0, 6), reached after tree_center_2 at (7, 5) wrapped.
	/// </summary>
	public const uint tree_center_3 = 458758u;

	/// <summary>
	/// This is the last packed id, 459014 = 458752 + 1 * 256 + 6. Continuing the pattern, the next
	/// value would be middle 2 and low 6, which is 459270.
	/// </summary>
	public const uint tree_selected = 459014u;

	/// <summary>
	/// Equals 114, which is both the highest small id and the number of small ids from 1 to 114.
	/// None of the packed ids are counted in it.
	/// </summary>
	public const int count = 114;

	/// <summary>
	/// Holds the same value as count. Nothing in this class ties the two together, so each must be
	/// kept in step with the small ids separately.
	/// </summary>
	public const int maxNumber = 114;

	/// <summary>
	/// A plain int, unlike the uint ids. Changing it renumbers no sprite here, because every id is
	/// written out as its own literal.
	/// </summary>
	public const int sizeAtlas = 128;
}
