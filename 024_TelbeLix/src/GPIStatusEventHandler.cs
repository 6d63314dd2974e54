/*
 * Callback type that receives each decoded input pin state array.
 */
using System;

namespace TelbeLix
{
    delegate void GPIStatusEventHandler(Object obj, GPIInternalStatusEventArgs args);
}
