/* Stand-in for Windows Installer's msi.dll: this machine has no Windows Installer, so it knows no installed product. */
#include <stdint.h>

#define ERROR_UNKNOWN_PRODUCT 1605

/* Asks for a property of an installed product; with no installer database every product is unknown. */
unsigned int MsiGetProductInfoExW(const uint16_t *productCode, const uint16_t *userSid, unsigned int context,
                                  const uint16_t *property, uint16_t *valueBuf, unsigned int *len)
{
    return ERROR_UNKNOWN_PRODUCT;
}
