/* Stand-in for the GSM-modem SDK sms.dll (a vendor's native library driving a modem on a COM port; neither can be had
   here). It has the entry points that ZenviVia.Role.SMS1 calls. The connection call receives the vendor's licence
   string and always refuses it, so no connection is ever open and every send fails. */
#include <stddef.h>

unsigned int Sms_Connection(const char *copyRight, unsigned int comPort, unsigned int baudRate, char **mobileType, char **copyRightToCom)
{
	*mobileType = NULL;
	*copyRightToCom = NULL;
	return 0;
}

unsigned int Sms_Disconnection(void) { return 1; }

unsigned int Sms_Send(const char *telNum, const char *text) { return 0; }
