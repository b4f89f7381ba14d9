/// <summary>
/// Implementers report a System.Type through a single parameterless method.
/// </summary>
public interface IRegisteredComponent
{
	System.Type GetRegisteredComponentBaseClassType();
}
