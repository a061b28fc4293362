#pragma warning disable 1591

namespace TrakkerAndroid {
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
			global::BusinessLogicCustom.Resource.String.ApplicationName = global::TrakkerAndroid.Resource.String.ApplicationName;
			global::BusinessLogicCustom.Resource.String.Hello = global::TrakkerAndroid.Resource.String.Hello;
			global::BusinessLogicCustom.Resource.String.library_name = global::TrakkerAndroid.Resource.String.library_name;
			global::BusinessLogicStand.Resource.String.ApplicationName = global::TrakkerAndroid.Resource.String.ApplicationName;
			global::BusinessLogicStand.Resource.String.Hello = global::TrakkerAndroid.Resource.String.Hello;
			global::BusinessLogicStand.Resource.String.library_name = global::TrakkerAndroid.Resource.String.library_name;
		}
		
		public class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int BGBlue = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int BGGray = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int BGOrange = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int BGPink = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int BGWhite = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int door = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int Handshake = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int Icon = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int Maintenance = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int monoandroidsplash = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int Reports = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int Reps = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int TrakerLiteSplash = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int TrakkerIcon = 2130837517;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f06001c
			public const int CommSettings_btnSave = 2131099676;
			
			// aapt resource value: 0x7f060002
			public const int CommSettings_scrollView1 = 2131099650;
			
			// aapt resource value: 0x7f060016
			public const int CommSettings_txtBLPort = 2131099670;
			
			// aapt resource value: 0x7f06001a
			public const int CommSettings_txtLastPull = 2131099674;
			
			// aapt resource value: 0x7f06000b
			public const int CommSettings_txtPassword = 2131099659;
			
			// aapt resource value: 0x7f06000f
			public const int CommSettings_txtURLPrimary = 2131099663;
			
			// aapt resource value: 0x7f060012
			public const int CommSettings_txtURLSecondary = 2131099666;
			
			// aapt resource value: 0x7f060007
			public const int CommSettings_txtUserName = 2131099655;
			
			// aapt resource value: 0x7f06001d
			public const int ListItem2Files_lbl1 = 2131099677;
			
			// aapt resource value: 0x7f06001e
			public const int ListItem2Files_lbl2 = 2131099678;
			
			// aapt resource value: 0x7f060008
			public const int NameLabel = 2131099656;
			
			// aapt resource value: 0x7f06002f
			public const int ReportQuery_scrollView1 = 2131099695;
			
			// aapt resource value: 0x7f060000
			public const int chart_txtHeader = 2131099648;
			
			// aapt resource value: 0x7f060026
			public const int main_btnCustomers = 2131099686;
			
			// aapt resource value: 0x7f06002b
			public const int main_btnExit = 2131099691;
			
			// aapt resource value: 0x7f060028
			public const int main_btnMaintenance = 2131099688;
			
			// aapt resource value: 0x7f060027
			public const int main_btnNew = 2131099687;
			
			// aapt resource value: 0x7f060022
			public const int main_btnNew2 = 2131099682;
			
			// aapt resource value: 0x7f060023
			public const int main_btnReports = 2131099683;
			
			// aapt resource value: 0x7f060021
			public const int main_btnSalesReps = 2131099681;
			
			// aapt resource value: 0x7f06002c
			public const int main_btnSyncNow = 2131099692;
			
			// aapt resource value: 0x7f060029
			public const int main_lblCustomers = 2131099689;
			
			// aapt resource value: 0x7f060024
			public const int main_lblReps = 2131099684;
			
			// aapt resource value: 0x7f060025
			public const int main_lblSales = 2131099685;
			
			// aapt resource value: 0x7f06002a
			public const int main_lblblank = 2131099690;
			
			// aapt resource value: 0x7f060033
			public const int reporQuery_ReportQuery_btnChart = 2131099699;
			
			// aapt resource value: 0x7f060032
			public const int reporQuery_ReportQuery_btnReport = 2131099698;
			
			// aapt resource value: 0x7f06002d
			public const int report_Header = 2131099693;
			
			// aapt resource value: 0x7f06002e
			public const int report_lv = 2131099694;
			
			// aapt resource value: 0x7f060003
			public const int report_table = 2131099651;
			
			// aapt resource value: 0x7f060031
			public const int reportquery_datEnd = 2131099697;
			
			// aapt resource value: 0x7f060030
			public const int reportquery_datStart = 2131099696;
			
			// aapt resource value: 0x7f060035
			public const int reports_btnManagementSaleRepTotalsReport = 2131099701;
			
			// aapt resource value: 0x7f060034
			public const int reports_btnSettings = 2131099700;
			
			// aapt resource value: 0x7f06001f
			public const int scrollView1 = 2131099679;
			
			// aapt resource value: 0x7f060020
			public const int tableLayout1 = 2131099680;
			
			// aapt resource value: 0x7f060004
			public const int tableRow0 = 2131099652;
			
			// aapt resource value: 0x7f060006
			public const int tableRow1 = 2131099654;
			
			// aapt resource value: 0x7f060017
			public const int tableRow10 = 2131099671;
			
			// aapt resource value: 0x7f060019
			public const int tableRow11 = 2131099673;
			
			// aapt resource value: 0x7f06001b
			public const int tableRow12 = 2131099675;
			
			// aapt resource value: 0x7f060009
			public const int tableRow2 = 2131099657;
			
			// aapt resource value: 0x7f06000a
			public const int tableRow3 = 2131099658;
			
			// aapt resource value: 0x7f06000c
			public const int tableRow4 = 2131099660;
			
			// aapt resource value: 0x7f06000e
			public const int tableRow5 = 2131099662;
			
			// aapt resource value: 0x7f060010
			public const int tableRow6 = 2131099664;
			
			// aapt resource value: 0x7f060011
			public const int tableRow7 = 2131099665;
			
			// aapt resource value: 0x7f060013
			public const int tableRow8 = 2131099667;
			
			// aapt resource value: 0x7f060015
			public const int tableRow9 = 2131099669;
			
			// aapt resource value: 0x7f06000d
			public const int textView1 = 2131099661;
			
			// aapt resource value: 0x7f060018
			public const int textView10 = 2131099672;
			
			// aapt resource value: 0x7f060005
			public const int textView3 = 2131099653;
			
			// aapt resource value: 0x7f060014
			public const int textView9 = 2131099668;
			
			// aapt resource value: 0x7f060001
			public const int textViewCommSettings = 2131099649;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int Chart = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int CommSettings = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int ListItem2Fields = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int Main = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int monoandroidsplash = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int Report = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int ReportQuery = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int Reports = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int TabGrid = 2130903048;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f040000
			public const int library_name = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int Hello = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int ApplicationName = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int app_name = 2130968579;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			// aapt resource value: 0x7f050000
			public const int Mono_Android_Theme_Splash = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int Theme_Splash = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int Theme_Standard = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int Theme_StandardBlue = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int Theme_StandardGray = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int Theme_StandardOrange = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int Theme_StandardPink = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int Theme_StandardWhite = 2131034119;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
