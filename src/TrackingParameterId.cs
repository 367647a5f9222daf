/// <summary>
/// Maps readable constant names to the keys sent with analytics events, so call sites never spell
/// those keys out by hand. Most keys are short codes, while the purchase, payment-service, shop and
/// progression markers use readable snake_case text. Either way, the value itself is what gets
/// sent, so changing one makes later data show up under a different key. Several constants come in
/// pairs that share a prefix, such as START_MISSION with END_MISSION, MOVES_GIVEN with MOVES_DONE,
/// and the POSSIBLE_MOVES average, minimum and maximum.
/// </summary>
public static class TrackingParameterId
{
	public const string OBJECTIVE_COLLECTABLES_GIVEN = "mobj";

	public const string OBJECTIVES_DONE = "obj";

	public const string RESHUFFLES = "rsh";

	public const string LBREAKER_CREATED = "lbrc";

	public const string COLOR_REMOVER_CREATED = "colrc";

	public const string BOMBS_CREATED = "bomc";

	public const string COLOR_REMOVER_FIRED = "colrf";

	public const string COMPANION_GEMS_CREATED = "cgc";

	public const string SQUARE_MATCHES = "sqm";

	public const string COMPANIONS_UNLOCKED = "cun";

	public const string BRIDGES_UNLOCKED = "bun";

	public const string MOVES_GIVEN = "mmove";

	public const string MOVES_DONE = "move";

	public const string SINGLE_MOVES = "smoves";

	public const string POST_MOVES = "pmov";

	public const string POSSIBLE_MOVES_AVERAGE = "pmav";

	public const string POSSIBLE_MOVES_MIN = "pmmin";

	public const string POSSIBLE_MOVES_MAX = "pmmax";

	public const string CASCADES = "cct";

	public const string BLOCKER_LAYERS_WITH_ITEM = "blit";

	public const string HARD_CURRENCY_SPENT = "hacs";

	public const string HARD_CURRENCY_ITEM = "hci";

	public const string AMOUNT_SPENT = "ams";

	public const string HARD_CURRENCY_ITEM_TYPE = "hct";

	public const string AMOUNT_BOUGHT = "amb";

	public const string ITEM_ID = "iid";

	public const string TOTAL_FAIL_STREAK = "tfstreak";

	public const string TOTAL_WIN_STREAK = "twstreak";

	public const string LEVEL_STREAK_ON_WON_INCL = "qfwin";

	public const string LEVEL_STREAK_ON_WON_EXCL = "fwin";

	public const string CURRENT_STAGE_POSITION = "rwldpsd";

	public const string LAST_WON_STAGE = "wldpsd";

	public const string LAST_PLAYED_OBJECTIVE = "rlvlo";

	public const string LAST_LEVEL_PLAYED_INTERNAL = "rlvlid";

	public const string US_DOLLARS_SPENT = "pay_usd_pit";

	public const string ENERGY_PIT = "energy";

	public const string HARD_CURRENCY_TOTAL = "hac";

	public const string RESSOURCE1 = "r1";

	public const string RESSOURCE2 = "r2";

	public const string COMPANION_ITEM = "cit";

	public const string MAP_ITEM = "mit";

	public const string HABITAT_ITEM = "hit";

	public const string STARS_EARNED = "stars";

	public const string PURCHASE_ITEM = "item";

	public const string PURCHASE_QUANTITY = "quantity";

	public const string PURCHASE_PRICE = "price";

	public const string PURCHASE_PRICE_MICROS = "price_amount_micros";

	public const string PURCHASE_CURRENCY_CODE = "price_currency_code";

	public const string PURCHASE_PRICE_USD = "price_usd";

	public const string SESSION_LENGTH = "duration";

	public const string ROUNDS_PLAYED = "rounds";

	public const string LEVEL_VERSION = "lvlv";

	public const string ECONOMY_VERSION = "ecv";

	public const string PAYMENT_UID = "uuid";

	public const string PAY_SERVICE_UNINITIALIZED = "pay_service_uninitialized";

	public const string PAY_SERVICE_CONNECTING = "pay_service_connecting";

	public const string PAY_SERVICE_CONNECTED = "pay_service_connected";

	public const string PAY_SERVICE_CONNECT_FAIL = "pay_service_connect_fail";

	public const string PURCHASE_MESSAGE = "message";

	public const string PRODUCT_BUY_SUCCES = "product_buy_success";

	public const string PRODUCT_SERVER_VALIDATION_FALSE = "product_server_validation_false";

	public const string PRODUCT_SERVER_VALIDATION_TRUE = "product_server_validation_true";

	public const string PRODUCT_BUY_ERROR = "product_buy_error";

	public const string PRODUCT_BUY_CANCEL = "product_buy_cancel";

	public const string PRODUCT_ID = "product_id";

	public const string PRODUCT_CLICKED = "product_clicked";

	public const string STEP = "step";

	public const string STEP_INDEX = "step_index";

	public const string SHOP_OPENED = "shop_opened";

	public const string SHOP_CLOSED = "shop_closed";

	public const string ORDER_ID = "order_id";

	public const string START_MISSION = "start_mission";

	public const string END_MISSION = "end_mission";

	public const string START_HABITAT = "start_habitat";

	public const string END_HABITAT = "end_habitat";

	public const string START_UNLOCK_COMPANION = "start_unlock_companion";

	public const string END_UNLOCK_COMPANION = "end_unlock_companion";

	public const string START_BRIDGE_UNLOCK = "start_bridge_unlock";

	public const string END_BRIDGE_UNLOCK = "end_bridge_unlock";

	public const string TAKE_OFF = "take_off";

	public const string SOCIAL_INVITE = "social.invite.1";

	public const string LEVEL_START_SOURCE = "lss";
}
