/* Stand-in for the native GSP game-service library GSPJsonBinder (the service behind the GSP SDK
 * in 002_GSP: session, local player, players, notices, predefined logs, coupons, delivered items,
 * leaderboards, followership). The service itself is not rebuilt: this plain stand-in keeps a
 * small in-memory state and answers each request the SDK sends.
 *
 * Exports (cdecl):
 *   int GSPSynchronousRequest(const char* request)  request {"uri":"GSP://...","params":{...}};
 *                                                   answers a response handle, 0 on failure
 *   int GSPGetResponseLength(int handle)            length of the response text in bytes
 *   int GSPGetResponse(int handle, char* buf, int size)  copies the text (with its end mark) and
 *                                                   frees the handle; 1 on success, 0 on failure
 *
 * Every served request answers {"result":{"code":0,"description":""}, ...} (0 is
 * GSP_RESULT_SUCCESS) with the keys the SDK reads. A request with missing or unknown params
 * answers {"result":{"code":1,"description":"..."}} (1 is GSP_RESULT_INVALID_ARGUMENT). A request
 * the stand-in cannot serve at all (text that is not a request, an unknown uri, or any uri but
 * initialize while the session is not initialized) fails: GSPSynchronousRequest answers 0.
 *
 * Strings are kept as they appear in the request (still JSON-escaped) and written back the same
 * way. The SDK's writer escapes characters outside ASCII, so every response is ASCII.
 */
#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define RESULT_SUCCESS 0
#define RESULT_INVALID_ARGUMENT 1

/* ---------------------------------------------------------------- JSON reader (requests) */

typedef enum { J_NULL, J_BOOL, J_NUM, J_STR, J_ARR, J_OBJ } jtype;

typedef struct jnode {
    jtype type;
    char *key;          /* member name inside an object (raw) */
    char *str;          /* raw string content, or the number's text */
    int boolean;
    struct jnode *child;
    struct jnode *next;
} jnode;

static void jfree(jnode *n)
{
    while (n) {
        jnode *next = n->next;
        jfree(n->child);
        free(n->key);
        free(n->str);
        free(n);
        n = next;
    }
}

static const char *skip_ws(const char *p)
{
    while (*p == ' ' || *p == '\t' || *p == '\n' || *p == '\r')
        p++;
    return p;
}

/* p points after the opening quote; answers the raw content and moves p past the closing quote */
static char *read_raw_string(const char **pp)
{
    const char *p = *pp, *start = p;
    while (*p && *p != '"') {
        if (*p == '\\') {
            p++;
            if (!*p)
                return NULL;
        }
        p++;
    }
    if (*p != '"')
        return NULL;
    char *s = malloc((size_t)(p - start) + 1);
    memcpy(s, start, (size_t)(p - start));
    s[p - start] = 0;
    *pp = p + 1;
    return s;
}

static jnode *parse_value(const char **pp);

static jnode *parse_value(const char **pp)
{
    const char *p = skip_ws(*pp);
    jnode *n = calloc(1, sizeof(jnode));
    if (*p == '{' || *p == '[') {
        int is_obj = (*p == '{');
        char close = is_obj ? '}' : ']';
        jnode **tail = &n->child;
        n->type = is_obj ? J_OBJ : J_ARR;
        p = skip_ws(p + 1);
        if (*p == close) {
            *pp = p + 1;
            return n;
        }
        for (;;) {
            char *key = NULL;
            p = skip_ws(p);
            if (is_obj) {
                if (*p != '"')
                    goto fail;
                p++;
                key = read_raw_string(&p);
                if (!key)
                    goto fail;
                p = skip_ws(p);
                if (*p != ':') {
                    free(key);
                    goto fail;
                }
                p++;
            }
            jnode *child = parse_value(&p);
            if (!child) {
                free(key);
                goto fail;
            }
            child->key = key;
            *tail = child;
            tail = &child->next;
            p = skip_ws(p);
            if (*p == ',') {
                p++;
                continue;
            }
            if (*p == close) {
                *pp = p + 1;
                return n;
            }
            goto fail;
        }
    } else if (*p == '"') {
        p++;
        n->type = J_STR;
        n->str = read_raw_string(&p);
        if (!n->str)
            goto fail;
    } else if (strncmp(p, "true", 4) == 0) {
        n->type = J_BOOL;
        n->boolean = 1;
        p += 4;
    } else if (strncmp(p, "false", 5) == 0) {
        n->type = J_BOOL;
        p += 5;
    } else if (strncmp(p, "null", 4) == 0) {
        n->type = J_NULL;
        p += 4;
    } else if (*p == '-' || (*p >= '0' && *p <= '9')) {
        const char *start = p;
        n->type = J_NUM;
        p++;
        while ((*p >= '0' && *p <= '9') || *p == '.' || *p == 'e' || *p == 'E' || *p == '+' || *p == '-')
            p++;
        n->str = malloc((size_t)(p - start) + 1);
        memcpy(n->str, start, (size_t)(p - start));
        n->str[p - start] = 0;
    } else {
        goto fail;
    }
    *pp = p;
    return n;
fail:
    jfree(n);
    return NULL;
}

static jnode *jparse(const char *text)
{
    const char *p = text;
    jnode *root = parse_value(&p);
    if (root && *skip_ws(p) != 0) {
        jfree(root);
        return NULL;
    }
    return root;
}

static jnode *jget(const jnode *obj, const char *key)
{
    if (!obj || obj->type != J_OBJ)
        return NULL;
    for (jnode *c = obj->child; c; c = c->next)
        if (strcmp(c->key, key) == 0)
            return c;
    return NULL;
}

/* the raw string of obj.key, or NULL when it is missing or not a string */
static const char *jstr(const jnode *obj, const char *key)
{
    jnode *n = jget(obj, key);
    return n && n->type == J_STR ? n->str : NULL;
}

/* obj.key as a whole number; answers 0 when it is missing or not a number */
static int jint(const jnode *obj, const char *key, long long *out)
{
    jnode *n = jget(obj, key);
    if (!n || n->type != J_NUM)
        return 0;
    char *end;
    *out = strtoll(n->str, &end, 10);
    return *end == 0;
}

/* ---------------------------------------------------------------- response text */

typedef struct {
    char *s;
    size_t len, cap;
} buf;

static void bprintf(buf *b, const char *fmt, ...)
{
    va_list ap;
    va_start(ap, fmt);
    int need = vsnprintf(NULL, 0, fmt, ap);
    va_end(ap);
    if (b->len + (size_t)need + 1 > b->cap) {
        b->cap = (b->len + (size_t)need + 1) * 2;
        b->s = realloc(b->s, b->cap);
    }
    va_start(ap, fmt);
    vsnprintf(b->s + b->len, (size_t)need + 1, fmt, ap);
    va_end(ap);
    b->len += (size_t)need;
}

static void ok_begin(buf *b)
{
    bprintf(b, "{\"result\":{\"code\":%d,\"description\":\"\"}", RESULT_SUCCESS);
}

static void ok_end(buf *b)
{
    bprintf(b, "}");
}

static int invalid(buf *b, const char *description)
{
    bprintf(b, "{\"result\":{\"code\":%d,\"description\":\"%s\"}}", RESULT_INVALID_ARGUMENT, description);
    return 1;
}

static long long now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_REALTIME, &ts);
    return (long long)ts.tv_sec * 1000 + ts.tv_nsec / 1000000;
}

static char *sdup(const char *s)
{
    return s ? strdup(s) : NULL;
}

/* ---------------------------------------------------------------- service state */

#define MAX_PROPS 32

typedef struct {
    char *key[MAX_PROPS];
    char *value[MAX_PROPS];
    int count;
} props;

typedef struct {
    const char *id;
    const char *name;
    props custom;
    props priv;
    int followed;       /* the local player follows this player */
} player;

/* index 0 is the local player (the one signed in on this device) */
static player g_players[] = {
    { .id = "10001", .name = "LocalPlayer" }, { .id = "10002", .name = "Ariel" },
    { .id = "10003", .name = "Boris" }, { .id = "10004", .name = "Chloe" },
};
#define PLAYER_COUNT ((int)(sizeof(g_players) / sizeof(g_players[0])))

typedef struct {
    char *scoreCode;
    int player;
    long long value;
    long long timestamp;
} score;

typedef struct {
    char *itemId;
    char *itemCode;
    char *reason;
    long long validityTime;
    int requested;
} item;

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static int g_initialized;
static char *g_appId;
static int g_tokens;
static int g_logs;
static score *g_scores;
static int g_scoreCount;
static item *g_items;
static int g_itemCount;
static int g_itemSerial;
static char **g_coupons;
static int g_couponCount;
static char **g_responses;
static int g_responseSlots;

static void props_write(buf *b, const props *p)
{
    bprintf(b, "{");
    for (int i = 0; i < p->count; i++)
        bprintf(b, "%s\"%s\":\"%s\"", i ? "," : "", p->key[i], p->value[i]);
    bprintf(b, "}");
}

static int props_set(props *p, const char *key, const char *value)
{
    for (int i = 0; i < p->count; i++) {
        if (strcmp(p->key[i], key) == 0) {
            free(p->value[i]);
            p->value[i] = sdup(value);
            return 1;
        }
    }
    if (p->count == MAX_PROPS)
        return 0;
    p->key[p->count] = sdup(key);
    p->value[p->count] = sdup(value);
    p->count++;
    return 1;
}

/* private properties are shown only to the local player, through localPlayer.getLocalPlayer */
static void player_write(buf *b, int index, int withPrivate)
{
    const player *pl = &g_players[index];
    bprintf(b, "{\"playerId\":\"%s\",\"name\":\"%s\",\"appId\":\"%s\",\"customProperty\":",
            pl->id, pl->name, g_appId ? g_appId : "");
    props_write(b, &pl->custom);
    if (withPrivate) {
        bprintf(b, ",\"privateProperty\":");
        props_write(b, &pl->priv);
    }
    bprintf(b, "}");
}

static int player_find(const char *id)
{
    for (int i = 0; id && i < PLAYER_COUNT; i++)
        if (strcmp(g_players[i].id, id) == 0)
            return i;
    return -1;
}

static int player_find_name(const char *name)
{
    for (int i = 0; name && i < PLAYER_COUNT; i++)
        if (strcmp(g_players[i].name, name) == 0)
            return i;
    return -1;
}

static void item_write(buf *b, const item *it)
{
    bprintf(b, "{\"itemId\":\"%s\",\"itemCode\":\"%s\",\"senderType\":\"coupon\",\"reason\":\"%s\","
               "\"quantity\":1,\"validityTime\":%lld}",
            it->itemId, it->itemCode, it->reason, it->validityTime);
}

static int item_find(const jnode *params)
{
    const char *id = jstr(jget(params, "item"), "itemId");
    for (int i = 0; id && i < g_itemCount; i++)
        if (strcmp(g_items[i].itemId, id) == 0)
            return i;
    return -1;
}

/* ---------------------------------------------------------------- leaderboards */

static long long reset_time_ms(long long timeScope)
{
    time_t now = time(NULL);
    long long day = (long long)now / 86400;
    struct tm tm;
    switch (timeScope) {
    case 0: /* daily: next midnight (UTC) */
        return (day + 1) * 86400 * 1000;
    case 1: /* weekly: next Monday; day 0 of the epoch was a Thursday */
        return (day + 7 - (day + 3) % 7) * 86400 * 1000;
    case 2: /* monthly: first day of next month */
        gmtime_r(&now, &tm);
        tm.tm_mday = 1;
        tm.tm_hour = tm.tm_min = tm.tm_sec = 0;
        tm.tm_mon += 1;
        return (long long)timegm(&tm) * 1000;
    default: /* all time: never reset */
        return 0;
    }
}

/* indices of the scores of one leaderboard, best first (equal values: the earlier first) */
static int ranked(const char *scoreCode, int *out)
{
    int n = 0;
    for (int i = 0; i < g_scoreCount; i++) {
        if (strcmp(g_scores[i].scoreCode, scoreCode) != 0)
            continue;
        int j = n++;
        while (j > 0 && g_scores[out[j - 1]].value < g_scores[i].value) {
            out[j] = out[j - 1];
            j--;
        }
        out[j] = i;
    }
    return n;
}

static void score_write(buf *b, int index, int rank)
{
    const score *s = &g_scores[index];
    bprintf(b, "{\"rank\":%d,\"value\":%lld,\"player\":", rank, s->value);
    player_write(b, s->player, 0);
    bprintf(b, ",\"timestamp\":%lld}", s->timestamp);
}

/* ---------------------------------------------------------------- requests */

/* answers 0 when the request cannot be served at all, else 1 with the response in b */
static int serve(const char *uri, const jnode *params, buf *b)
{
    const char *s;
    long long n;
    int i;

    if (strcmp(uri, "GSP://initialize") == 0) {
        s = jstr(params, "appId");
        if (!s || !*s || !jstr(params, "appSecret"))
            return invalid(b, "appId and appSecret are required");
        free(g_appId);
        g_appId = sdup(s);
        g_initialized = 1;
        ok_begin(b);
        ok_end(b);
        return 1;
    }
    if (!g_initialized)
        return 0;

    if (strcmp(uri, "GSP://uninitialize") == 0) {
        g_initialized = 0;
        ok_begin(b);
        ok_end(b);
    } else if (strcmp(uri, "GSP://session.checkIn") == 0) {
        ok_begin(b);
        ok_end(b);
    } else if (strcmp(uri, "GSP://session.getAuthToken") == 0) {
        ok_begin(b);
        bprintf(b, ",\"authToken\":\"token-%s-%d\"", g_appId, ++g_tokens);
        ok_end(b);
    } else if (strcmp(uri, "GSP://localPlayer.getLocalPlayer") == 0) {
        ok_begin(b);
        bprintf(b, ",\"localPlayer\":");
        player_write(b, 0, 1);
        ok_end(b);
    } else if (strcmp(uri, "GSP://localPlayer.setCustomProperty") == 0) {
        const char *key = jstr(params, "key"), *property = jstr(params, "property");
        jnode *isPrivate = jget(params, "isPrivate");
        if (player_find(jstr(jget(params, "localPlayer"), "playerId")) != 0)
            return invalid(b, "localPlayer is not the signed-in player");
        if (!key || !*key || !property || !isPrivate || isPrivate->type != J_BOOL)
            return invalid(b, "key, property and isPrivate are required");
        if (!props_set(isPrivate->boolean ? &g_players[0].priv : &g_players[0].custom, key, property))
            return invalid(b, "too many properties");
        ok_begin(b);
        ok_end(b);
    } else if (strcmp(uri, "GSP://player.getPlayer") == 0) {
        i = player_find(jstr(params, "playerId"));
        if (i < 0)
            return invalid(b, "unknown playerId");
        ok_begin(b);
        bprintf(b, ",\"player\":");
        player_write(b, i, 0);
        ok_end(b);
    } else if (strcmp(uri, "GSP://player.getPlayers") == 0) {
        jnode *ids = jget(params, "playerIds");
        int first = 1;
        if (!ids || ids->type != J_ARR)
            return invalid(b, "playerIds is required");
        ok_begin(b);
        bprintf(b, ",\"players\":{");
        for (jnode *id = ids->child; id; id = id->next) {
            i = id->type == J_STR ? player_find(id->str) : -1;
            if (i < 0)
                continue;
            bprintf(b, "%s\"%s\":", first ? "" : ",", g_players[i].id);
            player_write(b, i, 0);
            first = 0;
        }
        bprintf(b, "}");
        ok_end(b);
    } else if (strcmp(uri, "GSP://player.getPlayerWithName") == 0) {
        i = player_find_name(jstr(params, "name"));
        if (i < 0)
            return invalid(b, "unknown name");
        ok_begin(b);
        bprintf(b, ",\"player\":");
        player_write(b, i, 0);
        ok_end(b);
    } else if (strcmp(uri, "GSP://infodesk.getNotices") == 0) {
        ok_begin(b);
        bprintf(b, ",\"notices\":["
                   "{\"noticeId\":\"1\",\"msg\":\"Scheduled maintenance next week.\",\"actionOnClose\":\"none\"},"
                   "{\"noticeId\":\"2\",\"msg\":\"Please install the latest version.\",\"actionOnClose\":\"terminate\"}]");
        ok_end(b);
    } else if (strcmp(uri, "GSP://log.predefined50.report") == 0) {
        jnode *body = jget(params, "logBody");
        if (!body || body->type != J_OBJ || !body->child)
            return invalid(b, "logBody is required");
        for (jnode *e = body->child; e; e = e->next) {
            char *end;
            long index = strtol(e->key, &end, 10);
            if (*end || index < 1 || index > 50 || e->type != J_STR)
                return invalid(b, "logBody index should be 1 ~ 50");
        }
        for (jnode *e = body->child; e; e = e->next)
            g_logs++;
        ok_begin(b);
        ok_end(b);
    } else if (strcmp(uri, "GSP://coupon.use") == 0) {
        s = jstr(params, "couponCode");
        if (!s || !*s)
            return invalid(b, "couponCode is required");
        for (i = 0; i < g_couponCount; i++)
            if (strcmp(g_coupons[i], s) == 0)
                return invalid(b, "coupon already used");
        g_coupons = realloc(g_coupons, sizeof(char *) * (size_t)(g_couponCount + 1));
        g_coupons[g_couponCount++] = sdup(s);
        /* the coupon's item is delivered: it is listed until it is requested and confirmed */
        item it = { 0 };
        buf t = { 0 };
        bprintf(&t, "item-%d", ++g_itemSerial);
        it.itemId = t.s;
        it.itemCode = sdup(s);
        t = (buf){ 0 };
        bprintf(&t, "coupon %s", s);
        it.reason = t.s;
        it.validityTime = now_ms() + 30LL * 86400 * 1000;
        g_items = realloc(g_items, sizeof(item) * (size_t)(g_itemCount + 1));
        g_items[g_itemCount++] = it;
        ok_begin(b);
        bprintf(b, ",\"item\":");
        item_write(b, &it);
        ok_end(b);
    } else if (strcmp(uri, "GSP://deliveredItem.getItems") == 0) {
        ok_begin(b);
        bprintf(b, ",\"items\":[");
        for (i = 0; i < g_itemCount; i++) {
            if (i)
                bprintf(b, ",");
            item_write(b, &g_items[i]);
        }
        bprintf(b, "]");
        ok_end(b);
    } else if (strcmp(uri, "GSP://deliveredItem.request") == 0) {
        i = item_find(params);
        if (i < 0)
            return invalid(b, "no such delivered item");
        g_items[i].requested = 1;
        ok_begin(b);
        ok_end(b);
    } else if (strcmp(uri, "GSP://deliveredItem.confirm") == 0) {
        i = item_find(params);
        if (i < 0 || !g_items[i].requested)
            return invalid(b, "the item was not requested");
        free(g_items[i].itemId);
        free(g_items[i].itemCode);
        free(g_items[i].reason);
        memmove(&g_items[i], &g_items[i + 1], sizeof(item) * (size_t)(g_itemCount - i - 1));
        g_itemCount--;
        ok_begin(b);
        ok_end(b);
    } else if (strcmp(uri, "GSP://leaderboard.getLeaderboard") == 0) {
        s = jstr(params, "scoreCode");
        const char *playerScope = jstr(params, "playerScope");
        if (!s || !*s || !playerScope || !jint(params, "timeScope", &n) || n < 0 || n > 3)
            return invalid(b, "scoreCode, timeScope and playerScope are required");
        ok_begin(b);
        bprintf(b, ",\"leaderboard\":{\"scoreCode\":\"%s\",\"name\":\"%s\",\"resetTime\":%lld,"
                   "\"playerScope\":\"%s\",\"timeScope\":%lld}",
                s, s, reset_time_ms(n), playerScope, n);
        ok_end(b);
    } else if (strcmp(uri, "GSP://leaderboard.getRankedScores") == 0) {
        long long begin, count;
        s = jstr(jget(params, "leaderboard"), "scoreCode");
        if (!s || !jint(params, "begin", &begin) || !jint(params, "count", &count) || begin < 1 || count < 1)
            return invalid(b, "leaderboard, begin (from 1) and count are required");
        int *order = malloc(sizeof(int) * (size_t)(g_scoreCount + 1));
        int total = ranked(s, order);
        ok_begin(b);
        bprintf(b, ",\"scores\":[");
        for (long long r = begin; r < begin + count && r <= total; r++) {
            if (r > begin)
                bprintf(b, ",");
            score_write(b, order[r - 1], (int)r);
        }
        bprintf(b, "]");
        ok_end(b);
        free(order);
    } else if (strcmp(uri, "GSP://leaderboard.getLocalPlayerScore") == 0) {
        s = jstr(jget(params, "leaderboard"), "scoreCode");
        if (!s)
            return invalid(b, "leaderboard is required");
        int *order = malloc(sizeof(int) * (size_t)(g_scoreCount + 1));
        int total = ranked(s, order);
        ok_begin(b);
        for (i = 0; i < total; i++) {
            if (g_scores[order[i]].player == 0) {
                bprintf(b, ",\"localPlayerScore\":");
                score_write(b, order[i], i + 1);
                break;
            }
        }
        bprintf(b, ",\"leaderboardSize\":%d", total);
        ok_end(b);
        free(order);
    } else if (strcmp(uri, "GSP://leaderboard.reportScore") == 0) {
        s = jstr(params, "scoreCode");
        if (!s || !*s || !jint(params, "valueOfScore", &n))
            return invalid(b, "scoreCode and valueOfScore are required");
        g_scores = realloc(g_scores, sizeof(score) * (size_t)(g_scoreCount + 1));
        g_scores[g_scoreCount++] = (score){ sdup(s), 0, n, now_ms() };
        ok_begin(b);
        ok_end(b);
    } else if (strcmp(uri, "GSP://social.getFolloweeCount") == 0) {
        int count = 0;
        for (i = 0; i < PLAYER_COUNT; i++)
            count += g_players[i].followed;
        ok_begin(b);
        bprintf(b, ",\"count\":%d", count);
        ok_end(b);
    } else if (strcmp(uri, "GSP://social.getFollowees") == 0 || strcmp(uri, "GSP://social.getRecommendees") == 0) {
        int followees = strcmp(uri, "GSP://social.getFollowees") == 0, first = 1;
        ok_begin(b);
        bprintf(b, followees ? ",\"followees\":[" : ",\"recommendees\":[");
        /* recommendees: the players the local player does not follow yet */
        for (i = 1; i < PLAYER_COUNT; i++) {
            if (g_players[i].followed != followees)
                continue;
            if (!first)
                bprintf(b, ",");
            player_write(b, i, 0);
            first = 0;
        }
        bprintf(b, "]");
        ok_end(b);
    } else if (strcmp(uri, "GSP://social.follow") == 0 || strcmp(uri, "GSP://social.unfollow") == 0) {
        int follow = strcmp(uri, "GSP://social.follow") == 0;
        i = player_find(jstr(params, "playerId"));
        if (i <= 0)
            return invalid(b, "unknown playerId");
        g_players[i].followed = follow;
        ok_begin(b);
        ok_end(b);
    } else {
        return 0;
    }
    return 1;
}

int GSPSynchronousRequest(const char *request)
{
    int handle = 0;
    if (!request)
        return 0;
    pthread_mutex_lock(&g_lock);
    jnode *root = jparse(request);
    const char *uri = jstr(root, "uri");
    buf b = { 0 };
    if (uri && serve(uri, jget(root, "params"), &b)) {
        int slot = 0;
        while (slot < g_responseSlots && g_responses[slot])
            slot++;
        if (slot == g_responseSlots) {
            g_responses = realloc(g_responses, sizeof(char *) * (size_t)(++g_responseSlots));
        }
        g_responses[slot] = b.s;
        handle = slot + 1;
    } else {
        free(b.s);
    }
    jfree(root);
    pthread_mutex_unlock(&g_lock);
    return handle;
}

int GSPGetResponseLength(int handle)
{
    int length = 0;
    pthread_mutex_lock(&g_lock);
    if (handle > 0 && handle <= g_responseSlots && g_responses[handle - 1])
        length = (int)strlen(g_responses[handle - 1]);
    pthread_mutex_unlock(&g_lock);
    return length;
}

int GSPGetResponse(int handle, char *buffer, int size)
{
    int ok = 0;
    pthread_mutex_lock(&g_lock);
    if (buffer && handle > 0 && handle <= g_responseSlots && g_responses[handle - 1]) {
        char *text = g_responses[handle - 1];
        if ((int)strlen(text) < size) {
            memcpy(buffer, text, strlen(text) + 1);
            free(text);
            g_responses[handle - 1] = NULL;
            ok = 1;
        }
    }
    pthread_mutex_unlock(&g_lock);
    return ok;
}
