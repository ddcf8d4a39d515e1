using System.Collections.Generic;

namespace StringTable
{
    /// <summary>
    /// The program's string table: its control names, texts, Notes item and view names,
    /// web addresses and text patterns, by id.
    /// </summary>
    public static class Strings
    {
        private static readonly Dictionary<int, string> table = new Dictionary<int, string>
        {
            // Form1 layout
            { 0, "splitContainer1" }, { 34, "treeView1" }, { 56, "splitContainer2" }, { 90, "listView1" },
            { 112, "splitContainer3" }, { 146, "Times New Roman" }, { 182, "label1" }, { 206, "Loading..." },
            { 240, "listView2" }, { 262, "Microsoft Sans Serif" }, { 306, "label2" }, { 322, "From:" },
            { 338, "from" }, { 352, "dateLabel" }, { 378, "label5" }, { 394, "label6" }, { 410, "Date:" },
            { 424, "subject" }, { 444, "date" }, { 458, "" }, { 470, "label7" }, { 486, "Subject:" },
            { 506, "tabControl1" }, { 532, "tabHtml" }, { 550, "Message" }, { 572, "webBrowser1" },
            { 598, "tabText" }, { 616, "Text" }, { 638, "Verdana" }, { 656, "richTextBox1" }, { 684, "status" },
            { 702, "Status" }, { 728, "progressBar1" }, { 756, "statusLabel1" }, { 784, "toolStripStatusLabel1" },
            { 830, "Ready" }, { 860, "menuStrip1" },
            // menus and toolbar
            { 884, "fileToolStripMenuItem" }, { 930, "File" }, { 942, "openToolStripMenuItem" }, { 988, "Open" },
            { 1000, "exportToolStripMenuItem" }, { 1050, "Export" }, { 1066, "exitToolStripMenuItem" },
            { 1112, "Exit" }, { 1124, "helpToolStripMenuItem" }, { 1170, "Help" },
            { 1182, "aboutToolStripMenuItem" }, { 1234, "About" }, { 1254, "helpContentsToolStripMenuItem" },
            { 1316, "Help Contents" }, { 1346, "buyNowToolStripMenuItem" }, { 1396, "Buy" },
            { 1412, "activateToolStripMenuItem" }, { 1490, "Activate Software" }, { 1538, "toolStrip1" },
            { 1562, "toolStripButton1" }, { 1598, "Open" }, { 1620, "toolStripSeparator1" },
            { 1662, "toolStripButton2" }, { 1698, "Export" }, { 1724, "toolStripSeparator5" },
            { 1766, "toolStripButton3" }, { 1802, "Buy Now" }, { 1820, "toolStripSeparator2" },
            { 1862, "toolStripButton4" }, { 1900, "Activate" }, { 1920, "toolStripSeparator4" },
            { 1962, "toolStripButton5" }, { 1998, "toolStripSeparator3" }, { 2040, "toolStripButton6" },
            { 2076, "iconImages.ImageStream" }, { 2124, "folder.ico" }, { 2160, "nsf" }, { 2174, "openFileDialog1" },
            { 2208, "splitContainer4" }, { 2242, "groupBox1" }, { 2264, "Information" }, { 2294, "label8" },
            { 2310, "Output: one MBOX file per checked mail folder" }, { 2416, "label9" },
            { 2432, "The trial version exports the first 15 items of each folder." }, { 2564, "label3" },
            { 2580, "Input: Lotus Notes mail databases (.nsf)" },
            { 2714, "Open an NSF file, check the folders to convert, then click Export." },
            { 2892, "$this.Icon" }, { 2916, "Form1" },
            // activation state
            { 2930, "Full" }, { 2942, "NSF to MBOX Converter - Full Version" }, { 3066, "Software Activated" },
            { 3106, "Activated" }, { 3130, "Demo" }, { 3142, "NSF to MBOX Converter - Trial Version" },
            { 3268, "Activate Software" },
            // list columns
            { 3306, "Mail" }, { 3318, "No." }, { 3330, "From" }, { 3342, "To" }, { 3350, "Subject" }, { 3368, "Date" },
            { 3380, "Attachments" }, { 3410, "Cal" }, { 3420, "Chair" }, { 3440, "ToDo" }, { 3452, "Contact" },
            { 3470, "Full Name" }, { 3492, "Company" }, { 3512, "Mail Address" }, { 3540, "Phone" },
            // opening a database: skipped views, folder kinds, tree nodes
            { 3554, "C:\\" }, { 3564, "NSF Files (*.nsf)|*.nsf|All Files (*.*)|*.*" }, { 3656, "Loading..." },
            { 3682, "($Inbox-Categorized1)" }, { 3736, "($RepeatLookup)" }, { 3770, "($Users)" },
            { 3792, "($ThreadsEmbed)" }, { 3870, "($Stationery)" }, { 3910, "($ExpireLookup)" },
            { 3952, "($RecurringLookup)" }, { 4000, "($FollowUpLookup)" }, { 4046, "($Profiles)" }, { 4072, "($Log)" },
            { 4088, "(" }, { 4094, "User" }, { 4106, "User Folders\\" },
            { 4182, "($Inbox)" }, { 4204, "($Drafts)" }, { 4230, "($Sent)" }, { 4256, "($Contacts)" },
            { 4282, "($ToDo)" }, { 4302, "($Trash)" }, { 4322, "($JunkMail)" }, { 4350, "($All)" },
            { 4366, "($Alarms)" }, { 4390, "($Memo)" }, { 4408, "($Follow)" }, { 4430, "($Calendar)" },
            { 4480, "System Folders\\" }, { 4540, "System" }, { 4558, "Other" }, { 4574, "Other Folders\\" },
            { 4662, "Unable to open the Notes database." }, { 4738, ")" }, { 4744, "$" },
            { 4750, "FreeBusy" }, { 4768, "(FreeBusy Data)" }, { 4800, "File loaded successfully" },
            { 4852, "Contact" }, { 4870, "Calendar" }, { 4890, "ToDo" }, { 4906, "Completed" },
            // Notes items
            { 4928, "CN=" }, { 4938, "O=" }, { 4946, "StartDateTime" }, { 4976, "DueDateTime" }, { 5002, "Location" },
            { 5032, "$MessageID" }, { 5058, "$File" }, { 5072, ";" }, { 5078, "\\" }, { 5084, "From" },
            { 5096, "EndDateTime" }, { 5122, "Body" },
            { 5134, "LastName" }, { 5156, "MailAddress" }, { 5182, "JobTitle" }, { 5202, "Department" },
            { 5226, "Comment" }, { 5244, "Assistant" }, { 5266, "Manager" }, { 5284, "Spouse" }, { 5300, "Children" },
            { 5320, "CompanyName" }, { 5358, "OfficePhoneNumber" }, { 5402, "PersonalWebSite" },
            { 5436, "StreetAddress" }, { 5466, "PhoneNumber" }, { 5492, "HomeFAXPhoneNumber" }, { 5532, "City" },
            { 5550, "State" }, { 5572, "OfficeCountry" }, { 5602, "Zip" }, { 5612, "WebSite" }, { 5630, "Birthday" },
            { 5650, "Name" }, { 5662, "Anniversary" }, { 5688, "FullName" }, { 5708, "OfficeFAXNumber" },
            { 5742, "OfficeCity" }, { 5766, "OfficeZIP" }, { 5790, "Categories" }, { 5814, "ShortName" },
            { 5836, "OfficeState" }, { 5862, "InternetAddress" }, { 5896, "Nickname" }, { 5920, "Salutation" },
            { 5944, "AltFullName" }, { 5978, "Title" }, { 5992, "Suffix" }, { 6008, "MailDomain" },
            { 6032, "OfficeStreetAddress" }, { 6074, "MailSystem" }, { 6098, "MailServer" }, { 6124, "PagerNumber" },
            { 6154, "Type" }, { 6166, "Form" }, { 6180, "FirstName" }, { 6202, "MiddleInitial" }, { 6232, "Country" },
            { 6252, "Description" }, { 6278, "DisplayName" }, { 6304, "HomeAddress" }, { 6346, "CellPhoneNumber" },
            { 6380, "MailFile" }, { 6414, "DeliveredDate" }, { 6444, "Contact" },
            // reading a mail
            { 6464, "multipart/mixed" }, { 6486, "base64" }, { 6510, "html" }, { 6522, ",<" }, { 6532, "<" },
            { 6538, "plain" }, { 6552, "<\n" }, { 6560, "Subject" }, { 6578, "SendTo" }, { 6594, "CopyTo" },
            { 6610, "BlindCopyTo" }, { 6636, "PostedDate" }, { 6662, "$Revisions" }, { 6686, "No" }, { 6700, "Yes" },
            { 6712, "\n" }, { 6718, "" },
            // quoted-printable remains dropped from an HTML body
            { 6894, "=\r\n" }, { 6904, "=20" }, { 6914, "=09" }, { 6924, "=0A" }, { 6934, "=3D" }, { 6944, "=" },
            { 6950, "=0D" }, { 6960, "=A0" }, { 6970, "=C2" }, { 6980, "=E2" }, { 6990, "=80" }, { 7000, "=99" },
            { 7010, "=9C" }, { 7020, "=9D" }, { 7030, "=93" }, { 7040, "=94" }, { 7050, "=A6" }, { 7060, "=B7" },
            { 7070, "=AE" }, { 7080, "=A9" }, { 7090, "=\n" },
            // HTML to text (as SaveData.ConvertHtmlToText)
            { 11794, "\r" }, { 11800, " " }, { 11806, "\t" }, { 11812, "( )+" },
            { 11824, "<( )*head([^>])*>" }, { 11862, "<head>" }, { 11878, "(<( )*(/)( )*head( )*>)" },
            { 11928, "</head>" }, { 11946, "(<head>).*(</head>)" }, { 11988, "<( )*script([^>])*>" },
            { 12030, "<script>" }, { 12050, "(<( )*(/)( )*script( )*>)" }, { 12104, "</script>" },
            { 12126, "(<script>).*(</script>)" }, { 12176, "<( )*style([^>])*>" }, { 12216, "<style>" },
            { 12234, "(<( )*(/)( )*style( )*>)" }, { 12286, "</style>" }, { 12306, "(<style>).*(</style>)" },
            { 12352, "<( )*td([^>])*>" }, { 12386, "<( )*br( )*>" }, { 12414, "<( )*li( )*>" },
            { 12442, "<( )*div([^>])*>" }, { 12478, "\r\r" }, { 12486, "<( )*tr([^>])*>" },
            { 12520, "<( )*p([^>])*>" }, { 12552, "<[^>]*>" }, { 12570, "&bull;" }, { 12586, " * " },
            { 12596, "&lsaquo;" }, { 12616, "<" }, { 12622, "&rsaquo;" }, { 12642, ">" }, { 12648, "&trade;" },
            { 12666, "(tm)" }, { 12678, "&frasl;" }, { 12696, "/" }, { 12702, "&lt;" }, { 12714, "&gt;" },
            { 12726, "&copy;" }, { 12742, "(c)" }, { 12752, "&reg;" }, { 12766, "(r)" }, { 12776, @"(&#(\d+);)" },
            { 12800, "(\r)( )+(\r)" }, { 12824, "(\t)( )+(\t)" }, { 12848, "\t\t" }, { 12856, "(\t)( )+(\r)" },
            { 12880, "\t\r" }, { 12888, "(\r)( )+(\t)" }, { 12912, "\r\t" }, { 12920, "(\r)(\t)+(\r)" },
            { 12944, "(\r)(\t)+" }, { 12962, "\r\r\r" }, { 12972, "\t\t\t\t\t" }, { 12986, "\t\t\t\t" },
            { 12998, "Error" },
            // activation, export, exit, web pages
            { 13012, "Software\\NSFtoMBOX" }, { 13056, "Key" }, { 13070, "Act" }, { 13080, "NSFtoMBOX" },
            { 13106, "x2" }, { 13114, "Please select at least one folder to export." },
            { 13224, "Are you sure you want to exit?" }, { 13292, "Confirm Exit" },
            { 13330, "max-muster.example" }, { 13370, "http://www.max-muster.example/nsf-to-mbox/buy.html" },
            { 13654, "\"" }, { 14074, ".csv" }, { 14102, "csv" },
            { 14112, "\"LastName\",\"MailAddress\",\"JobTitle\",\"Department\",\"Chair\",\"Comment\",\"Assistant\",\"Manager\",\"Spouse\",\"Children\",\"CompanyName\",\"OfficePhoneNumber\",\"PersonalWebSite\",\"StreetAddress\",\"PhoneNumber\",\"HomeFAXPhoneNumber\",\"City\",\"State\",\"OfficeCountry\",\"Zip\",\"WebSite\",\"Birthday\",\"Name\",\"Anniversary\",\"FullName\",\"OfficeFAXNumber\",\"OfficeCity\",\"OfficeZIP\",\"Categories\",\"ShortName\",\"OfficeState\",\"InternetAddress\",\"Nickname\",\"Salutation\",\"AltFullName\",\"Title\",\"Suffix\",\"MailDomain\",\"OfficeStreetAddress\",\"MailSystem\",\"MailServer\",\"PagerNumber\",\"Type\",\"Form\",\"FirstName\",\"MiddleInitial\",\"Country\",\"Description\",\"DisplayName\",\"HomeAddress\",\"CellPhoneNumber\",\"MailFile\",\"DeliveredDate\"" },
            { 15550, "\",\"" }, { 15586, ".mbox" },
            { 15618, "From - " }, { 15862, "Do you want to cancel?" }, { 15910, "NSF To MBOX" },
            { 16988, "Hierarchy As Master" },
            // About box
            { 16546, "okButton" }, { 16580, "linkLabel2" }, { 16896, "groupBox2" }, { 24168, "About {0}" },
            { 24190, "www.max-muster.example" }, { 24244, "http://www.max-muster.example" },
            { 24306, "http://www.max-muster.example/support.html" }, { 24426, "NSF to MBOX Converter 1.1" },
            { 24490, "Max Muster" }, { 24518, "Copyright © Max Muster 2012-2025" }, { 24646, "Website:" },
            { 24676, "Purchase:" }, { 24710, "OK" }, { 24718, "linkLabel1" }, { 24742, "linkLabel3" },
            { 24766, "Buy NSF to MBOX online" },
            { 24814, "This program is protected by copyright law and international treaties." },
            { 24978, "label4" }, { 24994, "Unauthorized copying or distribution of this program is prohibited." },
            { 25160, "label10" }, { 25178, "Lotus Notes is a trademark of IBM." }, { 25256, "pictureBox1" },
            { 25282, "Product Info" }, { 25312, "label11" }, { 25330, "Publisher:" }, { 25368, "label12" },
            { 25386, "Product:" }, { 25420, "Contact" }, { 25474, "label13" }, { 25492, "Support:" },
            { 25524, "groupBox3" }, { 25546, "Notice" }, { 25566, "AboutBox1" },
        };

        public static string GetString2(int id)
        {
            return table[id];
        }
    }
}
