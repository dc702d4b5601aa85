// Stand-in for Il2CppDumper's DummyDll attributes (Token, Address, FieldOffset, Attribute): attribute classes only.
using System;

namespace Il2CppDummyDll
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TokenAttribute : Attribute { public string Token; }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class AddressAttribute : Attribute { public string RVA; public string Offset; public string VA; public string Slot; }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class FieldOffsetAttribute : Attribute { public string Offset; }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class AttributeAttribute : Attribute { public string Name; public string RVA; public string Offset; }
}
