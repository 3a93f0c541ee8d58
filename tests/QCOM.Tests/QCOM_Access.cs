using System;
using System.Reflection;
using System.Runtime.Serialization;

//	reaches the private members of QCOM_GUIClass, as the program itself calls them
static class QCOM_Access
{
	public static QCOM_GUIClass Unstarted()
	{
		return (QCOM_GUIClass) FormatterServices.GetUninitializedObject(typeof(QCOM_GUIClass));
	}

	public static object Call(object target, string methodName, params object[] arguments)
	{
		MethodInfo method = typeof(QCOM_GUIClass).GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		try
		{
			return method.Invoke(target, arguments);
		}
		catch (TargetInvocationException exception)
		{
			throw exception.InnerException;
		}
	}
}
