using System;
using System.Windows.Forms;

//	the program's start: creates the QCOM_GUIClass and runs it
public static class QCOM_Program
{
	[STAThread]
	public static int Main()
	{
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		Application.Run(new QCOM_GUIClass());
		return 0;
	}
}
