/* Stand-in for the native billing library BillingAppWrapper that 001_part's BillingAppPlugin
 * calls. No billing service is rebuilt: every purchase answers BILLING_UNPAID, so a purchase
 * check stays in force. Only a test's own call of BillingTest_SetNextPurchasePaid() makes the
 * next purchase (that one only) answer BILLING_PAID.
 *
 * Exports (cdecl):
 *   int NATIVE_Start_Billing(appId, server, details, mode, gatewayServer, gatewayAppId)
 *   void BillingTest_SetNextPurchasePaid(void)      for tests only
 */
#include <pthread.h>

#define BILLING_UNPAID 0
#define BILLING_PAID 1

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static int g_nextPaid;

int NATIVE_Start_Billing(const char *appId, const char *server, const char *details,
                         const char *mode, const char *gatewayServer, const char *gatewayAppId)
{
    int result = BILLING_UNPAID;
    (void)appId; (void)server; (void)details; (void)mode; (void)gatewayServer; (void)gatewayAppId;
    pthread_mutex_lock(&g_lock);
    if (g_nextPaid) {
        g_nextPaid = 0;
        result = BILLING_PAID;
    }
    pthread_mutex_unlock(&g_lock);
    return result;
}

void BillingTest_SetNextPurchasePaid(void)
{
    pthread_mutex_lock(&g_lock);
    g_nextPaid = 1;
    pthread_mutex_unlock(&g_lock);
}
