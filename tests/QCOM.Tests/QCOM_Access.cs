using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Serialization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//	reaches the private members of QCOM_GUIClass, as the program itself calls them
static class QCOM_Access
{
	/// <summary>
	/// instance members only, private as well as public; static fields need their own flags, as
	/// with QD_StubModules below
	/// </summary>
	const BindingFlags members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

	public static QCOM_GUIClass Unstarted()
	{
		// no constructor runs, so every field keeps its default; only methods that use none of the
		// started state may be called on it
		return (QCOM_GUIClass) FormatterServices.GetUninitializedObject(typeof(QCOM_GUIClass));
	}

	//	starts the program on the given stand-in modules, with its files in a folder of its own
	public static QCOM_GUIClass Started(string modules, string configHome)
	{
		Environment.SetEnvironmentVariable("QCOM_STUB_MODULES", modules);
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
		QCOM_ProvideArt();
		// cleared after both variables are set, so a module list kept from an earlier start does
		// not carry over
		typeof(Module1).GetField("QD_StubModules", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		QCOM_GUIClass gui = new QCOM_GUIClass();
		gui.Show();
		return gui;
	}

	//	the program loads its images and sounds from beside the running executable, here the test host
	static void QCOM_ProvideArt()
	{
		string artFolder = AppDomain.CurrentDomain.BaseDirectory;
		foreach (string artFile in Directory.GetFiles(artFolder, "QCOM*.*"))
		{
			string destination = Path.Combine(Application.StartupPath, Path.GetFileName(artFile));
			if ((".jpg .bmp .gif .png .ico .wav".Contains(Path.GetExtension(artFile))) && !File.Exists(destination))
				File.Copy(artFile, destination);
		}
	}

	public static object Call(object target, string methodName, params object[] arguments)
	{
		// GetMethod throws AmbiguousMatchException if the name is overloaded
		MethodInfo method = typeof(QCOM_GUIClass).GetMethod(methodName, members);
		try
		{
			return method.Invoke(target, arguments);
		}
		catch (TargetInvocationException exception)
		{
			// the test sees the program's own exception, not the reflection wrapper
			throw exception.InnerException;
		}
	}

	public static T Field<T>(object target, string fieldName)
	{
		return (T) typeof(QCOM_GUIClass).GetField(fieldName, members).GetValue(target);
	}
}
