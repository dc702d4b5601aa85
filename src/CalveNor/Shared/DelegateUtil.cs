/*
 * Declares a static helper that takes a multicast delegate and a parameter array; its body does no
 * work.
 */
using System;

namespace CalveNor.Shared
{
    internal class DelegateUtil
    {
        internal static void Invoke(MulticastDelegate multicastDelegate, params object[] parameters)
        {
       
        }
    }
}
