// Stands in for StrangeIoC's injection attributes (global namespace, as the callers use them).
using System;

/// <summary>Marks a property or field to be filled by the injector; the optional name picks a named binding.</summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class Inject : Attribute
{
	public Inject() { }

	public Inject(object name)
	{
		this.name = name;
	}

	public object name { get; set; }
}

/// <summary>Marks the constructor the injector calls, its parameters resolved by type.</summary>
[AttributeUsage(AttributeTargets.Constructor)]
public class Construct : Attribute
{
}

/// <summary>Marks a method the injector calls once all injections are done.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PostConstruct : Attribute
{
}

/// <summary>Declares the abstraction a class implements and its scope; a record of intent, read by nothing at run time.</summary>
[AttributeUsage(AttributeTargets.Class)]
public class Implements : Attribute
{
	public Implements(Type type, strange.extensions.injector.api.InjectionBindingScope scope)
	{
		DefaultInterface = type;
		Scope = scope;
	}

	public Type DefaultInterface { get; private set; }

	public strange.extensions.injector.api.InjectionBindingScope Scope { get; private set; }
}
