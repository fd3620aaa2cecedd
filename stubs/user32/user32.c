/* Stands in for user32's SetWindowLong, which 007 InstrumentForm.OnFormShown calls to give its
   window an owner; there is no such Win32 window attribute to set under Mono on X11. */
#include <stdint.h>

int32_t SetWindowLong(void *hwnd, int32_t index, int32_t newValue)
{
    (void)hwnd;
    (void)index;
    (void)newValue;
    return 0;
}
