/* Native stand-in for gdi32.dll GetDeviceCaps: a 96 dpi screen-like device. */
int GetDeviceCaps(void *dc, int index)
{
    switch (index)
    {
        case 88: /* LOGPIXELSX */
        case 90: /* LOGPIXELSY */
            return 96;
        default:
            return 0;
    }
}
