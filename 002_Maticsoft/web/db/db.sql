CREATE TABLE [system] (
	[Id] int NOT NULL PRIMARY KEY,
	[sitename] nvarchar(255) NULL,
	[sitetitle] nvarchar(255) NULL,
	[abbreviation] nvarchar(255) NULL,
	[Couponname] nvarchar(50) NULL,
	[Currency] nvarchar(50) NULL,
	[Currencyname] nvarchar(50) NULL,
	[Invitecredit] decimal(18,2) NULL DEFAULT 0,
	[Sideteam] int NULL DEFAULT 0,
	[headlogo] nvarchar(255) NULL,
	[Footlogo] nvarchar(255) NULL,
	[Emaillogo] nvarchar(255) NULL,
	[Printlogo] nvarchar(255) NULL,
	[conduser] int NULL DEFAULT 0,
	[partnerdown] int NULL DEFAULT 0,
	[kefuqq] nvarchar(50) NULL,
	[Kefumsn] nvarchar(255) NULL,
	[Icp] nvarchar(255) NULL,
	[Statcode] ntext NULL,
	[Navpartner] int NULL DEFAULT 0,
	[Navseconds] int NULL DEFAULT 0,
	[Navgoods] int NULL DEFAULT 0,
	[navforum] int NULL DEFAULT 0,
	[Displayfailure] int NULL DEFAULT 0,
	[Teamask] int NULL DEFAULT 0,
	[Creditseconds] int NULL DEFAULT 0,
	[Smssubscribe] int NULL DEFAULT 0,
	[Trsimple] int NULL DEFAULT 0,
	[Moneysave] int NULL DEFAULT 0,
	[teamwhole] int NULL DEFAULT 0,
	[encodeid] int NULL DEFAULT 0,
	[cateteam] int NULL DEFAULT 0,
	[Catepartner] int NULL DEFAULT 0,
	[Citypartner] int NULL DEFAULT 0,
	[Cateseconds] int NULL DEFAULT 0,
	[Categoods] int NULL DEFAULT 0,
	[Emailverify] int NULL DEFAULT 0,
	[Needmobile] int NULL DEFAULT 0,
	[Gobalbulletin] ntext NULL,
	[bulletin] ntext NULL,
	[alipaymid] nvarchar(255) NULL,
	[Alipaysec] nvarchar(255) NULL,
	[alipayacc] nvarchar(255) NULL,
	[yeepaymid] nvarchar(255) NULL,
	[yeepaysec] nvarchar(255) NULL,
	[chinabankmid] nvarchar(255) NULL,
	[chinabanksec] nvarchar(255) NULL,
	[tenpaymid] nvarchar(255) NULL,
	[tenpaysec] nvarchar(255) NULL,
	[billmid] nvarchar(255) NULL,
	[billsec] nvarchar(255) NULL,
	[paypalmid] nvarchar(255) NULL,
	[paypalsec] nvarchar(255) NULL,
	[mailhost] nvarchar(255) NULL,
	[mailport] nvarchar(50) NULL,
	[mailuser] nvarchar(255) NULL,
	[mailpass] nvarchar(255) NULL,
	[mailfrom] nvarchar(255) NULL,
	[mailreply] nvarchar(255) NULL,
	[mailinterval] int NULL DEFAULT 0,
	[subscribehelpphone] nvarchar(255) NULL,
	[subscribehelpemail] nvarchar(255) NULL,
	[smsuser] nvarchar(255) NULL,
	[smspass] nvarchar(255) NULL,
	[smsinterval] nvarchar(50) NULL,
	[skintheme] nvarchar(255) NULL,
	[Siteversion] decimal(18,2) NULL DEFAULT 0,
	[sinablog] nvarchar(255) NULL,
	[qqblog] nvarchar(255) NULL,
	[mailssl] bit NOT NULL DEFAULT 0,
	[jobtime] nvarchar(255) NULL,
	[title] nvarchar(255) NULL,
	[keyword] ntext NULL,
	[description] ntext NULL,
	[gouwuche] int NOT NULL DEFAULT 0,
	[needmoretuan] int NULL DEFAULT 0,
	[guowushu] int NULL DEFAULT 0
)
;
INSERT INTO [system]([Id],[sitename],[sitetitle],[abbreviation],[Couponname],[Currency],[Currencyname],[Invitecredit],[Sideteam],[headlogo],[Footlogo],[Emaillogo],[Printlogo],[conduser],[partnerdown],[kefuqq],[Kefumsn],[Icp],[Statcode],[Navpartner],[Navseconds],[Navgoods],[navforum],[Displayfailure],[Teamask],[Creditseconds],[Smssubscribe],[Trsimple],[Moneysave],[teamwhole],[encodeid],[cateteam],[Catepartner],[Citypartner],[Cateseconds],[Categoods],[Emailverify],[Needmobile],[Gobalbulletin],[bulletin],[alipaymid],[Alipaysec],[alipayacc],[yeepaymid],[yeepaysec],[chinabankmid],[chinabanksec],[tenpaymid],[tenpaysec],[billmid],[billsec],[paypalmid],[paypalsec],[mailhost],[mailport],[mailuser],[mailpass],[mailfrom],[mailreply],[mailinterval],[subscribehelpphone],[subscribehelpemail],[smsuser],[smspass],[smsinterval],[skintheme],[Siteversion],[sinablog],[qqblog],[mailssl],[jobtime],[title],[keyword],[description],[gouwuche],[needmoretuan],[guowushu])
VALUES(1,N'示例团购',N'每日团购',N'示例',N'优惠券',N'¥',N'元',0,5,'','','','',0,0,'','','','',1,1,1,1,1,0,0,1,0,1,0,0,0,0,0,0,0,0,0,'','','','','','','','','','','','','','','','localhost','25','','','','',1,'','','','','1','',1.0,'','',0,'','','','',1,0,10)
;
CREATE TABLE [User] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Email] nvarchar(128) NULL,
	[Username] nvarchar(50) NULL,
	[Realname] nvarchar(50) NULL,
	[Password] nvarchar(128) NULL,
	[Avatar] nvarchar(255) NULL,
	[Gender] nvarchar(1) NULL DEFAULT 'M',
	[Newbie] nvarchar(1) NULL DEFAULT 'N',
	[Mobile] nvarchar(50) NULL,
	[Qq] nvarchar(50) NULL,
	[Money] decimal(18,2) NULL DEFAULT 0,
	[Score] int NULL DEFAULT 0,
	[Zipcode] nvarchar(50) NULL,
	[Address] nvarchar(255) NULL,
	[City_id] int NULL DEFAULT 0,
	[Enable] nvarchar(1) NULL DEFAULT 'N',
	[Manager] nvarchar(1) NULL DEFAULT 'N',
	[Secret] nvarchar(128) NULL,
	[Recode] nvarchar(128) NULL,
	[Sns] nvarchar(128) NULL,
	[IP] nvarchar(50) NULL,
	[IP_Address] nvarchar(500) NULL,
	[Auth] ntext NULL,
	[Login_time] datetime NULL,
	[Create_time] datetime NULL DEFAULT (getdate())
)
;
CREATE TABLE [Category] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Zone] nvarchar(50) NULL,
	[Czone] nvarchar(50) NULL,
	[Name] nvarchar(100) NULL,
	[Ename] nvarchar(100) NULL,
	[Letter] nvarchar(1) NULL DEFAULT 'N',
	[Sort_order] int NULL DEFAULT 0,
	[Display] nvarchar(1) NULL DEFAULT 'N'
)
;
CREATE TABLE [Team] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[User_id] int NULL DEFAULT 0,
	[Title] nvarchar(500) NULL,
	[Summary] ntext NULL,
	[City_id] int NULL DEFAULT 0,
	[Group_id] int NULL DEFAULT 0,
	[Partner_id] int NULL DEFAULT 0,
	[System] nvarchar(1) NULL DEFAULT 'N',
	[Team_price] decimal(18,2) NULL DEFAULT 0,
	[Market_price] decimal(18,2) NULL DEFAULT 0,
	[Product] nvarchar(500) NULL,
	[Per_number] int NULL DEFAULT 0,
	[Min_number] int NULL DEFAULT 0,
	[Max_number] int NULL DEFAULT 0,
	[Now_number] int NULL DEFAULT 0,
	[Image] nvarchar(255) NULL,
	[Image1] nvarchar(255) NULL,
	[Image2] nvarchar(255) NULL,
	[Flv] nvarchar(255) NULL,
	[Mobile] nvarchar(50) NULL,
	[Credit] int NULL DEFAULT 0,
	[Card] int NULL DEFAULT 0,
	[Fare] int NULL DEFAULT 0,
	[Farefree] int NULL DEFAULT 0,
	[Bonus] int NULL DEFAULT 0,
	[Address] nvarchar(255) NULL,
	[Detail] ntext NULL,
	[Systemreview] ntext NULL,
	[Userreview] ntext NULL,
	[Notice] ntext NULL,
	[Express] nvarchar(500) NULL,
	[Delivery] nvarchar(50) NULL,
	[State] nvarchar(50) NULL DEFAULT 'none',
	[Conduser] nvarchar(1) NULL DEFAULT 'N',
	[Buyonce] nvarchar(1) NULL DEFAULT 'N',
	[Team_type] nvarchar(50) NULL DEFAULT 'normal',
	[Sort_order] int NULL DEFAULT 0,
	[Manualupdate] int NULL DEFAULT 0,
	[Expire_time] datetime NULL,
	[Begin_time] datetime NULL,
	[End_time] datetime NULL,
	[Reach_time] datetime NULL,
	[Close_time] datetime NULL
)
;
CREATE TABLE [Partner] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Username] nvarchar(50) NULL,
	[Password] nvarchar(128) NULL,
	[Title] nvarchar(200) NULL,
	[Group_id] int NULL DEFAULT 0,
	[Homepage] nvarchar(255) NULL,
	[City_id] int NULL DEFAULT 0,
	[Bank_name] nvarchar(128) NULL,
	[Bank_no] nvarchar(128) NULL,
	[Bank_user] nvarchar(128) NULL,
	[Location] ntext NULL,
	[Contact] nvarchar(50) NULL,
	[Image] nvarchar(255) NULL,
	[Image1] nvarchar(255) NULL,
	[Image2] nvarchar(255) NULL,
	[Phone] nvarchar(50) NULL,
	[Address] nvarchar(255) NULL,
	[Other] ntext NULL,
	[Mobile] nvarchar(50) NULL,
	[Open] nvarchar(1) NULL DEFAULT 'N',
	[User_id] int NULL DEFAULT 0,
	[Head] int NULL DEFAULT 0,
	[Create_time] datetime NULL DEFAULT (getdate())
)
;
CREATE TABLE [Order] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Pay_id] nvarchar(128) NULL,
	[Service] nvarchar(50) NULL,
	[User_id] int NULL DEFAULT 0,
	[Admin_id] int NULL DEFAULT 0,
	[Team_id] int NULL DEFAULT 0,
	[City_id] int NULL DEFAULT 0,
	[Card_id] nvarchar(50) NULL,
	[State] nvarchar(50) NULL DEFAULT 'unpay',
	[Quantity] int NULL DEFAULT 0,
	[Realname] nvarchar(50) NULL,
	[Mobile] nvarchar(50) NULL,
	[Zipcode] nvarchar(50) NULL,
	[Address] nvarchar(255) NULL,
	[Express] nvarchar(10) NULL DEFAULT 'N',
	[Express_xx] nvarchar(255) NULL,
	[Express_id] int NULL DEFAULT 0,
	[Express_no] nvarchar(128) NULL,
	[Price] decimal(18,2) NULL DEFAULT 0,
	[Money] decimal(18,2) NULL DEFAULT 0,
	[Origin] decimal(18,2) NULL DEFAULT 0,
	[Credit] decimal(18,2) NULL DEFAULT 0,
	[Card] decimal(18,2) NULL DEFAULT 0,
	[Fare] decimal(18,2) NULL DEFAULT 0,
	[Remark] ntext NULL,
	[Create_time] datetime NULL DEFAULT (getdate()),
	[Pay_time] datetime NULL,
	[IP_Address] nvarchar(500) NULL,
	[Result] nvarchar(255) NULL,
	[Refundtype] int NULL DEFAULT 0
)
;
CREATE TABLE [orderdetail] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Order_id] int NULL DEFAULT 0,
	[Teamid] int NULL DEFAULT 0,
	[Num] int NULL DEFAULT 0,
	[Teamprice] decimal(18,2) NULL DEFAULT 0,
	[Result] nvarchar(1000) NULL
)
;
CREATE TABLE [Coupon] (
	[Id] nvarchar(50) NOT NULL PRIMARY KEY,
	[User_id] int NULL DEFAULT 0,
	[Partner_id] int NULL DEFAULT 0,
	[Team_id] int NULL DEFAULT 0,
	[Order_id] int NULL DEFAULT 0,
	[Type] nvarchar(50) NULL DEFAULT 'consume',
	[Credit] int NULL DEFAULT 0,
	[Secret] nvarchar(50) NULL,
	[Consume] nvarchar(1) NULL DEFAULT 'N',
	[Sms] int NULL DEFAULT 0,
	[Expire_time] datetime NULL,
	[Create_time] datetime NULL DEFAULT (getdate()),
	[Consume_time] datetime NULL,
	[start_time] datetime NULL,
	[Sms_time] datetime NULL
)
;
CREATE TABLE [Card] (
	[Id] nvarchar(50) NOT NULL PRIMARY KEY,
	[Code] nvarchar(50) NULL,
	[Partner_id] int NULL DEFAULT 0,
	[Team_id] int NULL DEFAULT 0,
	[Order_id] int NULL DEFAULT 0,
	[Credit] decimal(18,2) NULL DEFAULT 0,
	[consume] nvarchar(1) NULL DEFAULT 'N',
	[Begin_time] datetime NULL,
	[End_time] datetime NULL
)
;
CREATE TABLE [Flow] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[User_id] int NULL DEFAULT 0,
	[Admin_id] int NULL DEFAULT 0,
	[Detail_id] nvarchar(128) NULL,
	[Detail] ntext NULL,
	[Direction] nvarchar(50) NULL,
	[Money] decimal(18,2) NULL DEFAULT 0,
	[Action] nvarchar(50) NULL,
	[Create_time] datetime NULL DEFAULT (getdate())
)
;
CREATE TABLE [Pay] (
	[Id] nvarchar(50) NOT NULL PRIMARY KEY,
	[Order_id] int NULL DEFAULT 0,
	[Bank] nvarchar(50) NULL,
	[Money] decimal(18,2) NULL DEFAULT 0,
	[Currency] nvarchar(50) NULL,
	[Service] nvarchar(50) NULL,
	[Create_time] datetime NULL DEFAULT (getdate())
)
;
CREATE TABLE [Invite] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[User_id] int NULL DEFAULT 0,
	[Admin_id] int NULL DEFAULT 0,
	[User_ip] nvarchar(50) NULL,
	[Other_user_id] int NULL DEFAULT 0,
	[Other_user_ip] nvarchar(50) NULL,
	[Team_id] int NULL DEFAULT 0,
	[Pay] nvarchar(1) NULL DEFAULT 'N',
	[Credit] int NULL DEFAULT 0,
	[Buy_time] datetime NULL,
	[Create_time] datetime NULL
)
;
CREATE TABLE [Mailer] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Email] nvarchar(128) NULL,
	[City_id] int NULL DEFAULT 0,
	[Secret] nvarchar(64) NULL
)
;
CREATE TABLE [Smssubscribe] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Mobile] nvarchar(50) NULL,
	[City_id] int NULL DEFAULT 0,
	[Secret] nvarchar(50) NULL,
	[Enable] nvarchar(10) NULL DEFAULT 'N'
)
;
CREATE TABLE [ask] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[User_id] int NULL DEFAULT 0,
	[Team_id] int NULL DEFAULT 0,
	[City_id] int NULL DEFAULT 0,
	[Content] ntext NULL,
	[Comment] ntext NULL,
	[Create_time] datetime NULL DEFAULT (getdate())
)
;
CREATE VIEW V_GetAsk AS SELECT Id, Team_id, User_id, City_id, Content, Comment, Create_time FROM ask
;
CREATE TABLE [Feedback] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[City_id] int NULL DEFAULT 0,
	[User_id] int NULL DEFAULT 0,
	[Category] nvarchar(50) NULL,
	[title] nvarchar(128) NULL,
	[Contact] nvarchar(255) NULL,
	[Content] ntext NULL,
	[Create_time] datetime NULL DEFAULT (getdate())
)
;
CREATE TABLE [Friendlink] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Title] nvarchar(100) NULL,
	[url] nvarchar(255) NULL,
	[Logo] nvarchar(255) NULL,
	[Sort_order] int NULL DEFAULT 0
)
;
CREATE TABLE [Location] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[locationname] nvarchar(128) NULL,
	[pageurl] nvarchar(255) NULL,
	[image] nvarchar(255) NULL,
	[location] int NULL DEFAULT 0,
	[createdate] datetime NULL DEFAULT (getdate()),
	[visibility] int NULL DEFAULT 0,
	[type] int NULL DEFAULT 0,
	[width] nvarchar(128) NULL,
	[height] nvarchar(50) NULL,
	[begintime] datetime NULL,
	[endtime] datetime NULL,
	[decpriction] nvarchar(500) NULL
)
;
CREATE TABLE [Page] (
	[Id] nvarchar(50) NOT NULL PRIMARY KEY,
	[Value] ntext NULL
)
;
INSERT INTO [Page]([Id],[Value]) VALUES('help_tour','')
;
INSERT INTO [Page]([Id],[Value]) VALUES('help_faqs','')
;
INSERT INTO [Page]([Id],[Value]) VALUES('help_dallavan','')
;
INSERT INTO [Page]([Id],[Value]) VALUES('help_api','')
;
INSERT INTO [Page]([Id],[Value]) VALUES('about_us','')
;
INSERT INTO [Page]([Id],[Value]) VALUES('about_contact','')
;
INSERT INTO [Page]([Id],[Value]) VALUES('about_job','')
;
INSERT INTO [Page]([Id],[Value]) VALUES('about_terms','')
;
INSERT INTO [Page]([Id],[Value]) VALUES('about_privacy','')
;
CREATE TABLE [topic] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[User_id] int NULL DEFAULT 0,
	[Title] nvarchar(500) NULL,
	[Content] ntext NULL,
	[Parent_id] int NULL DEFAULT 0,
	[Public_id] int NULL DEFAULT 0,
	[Head] int NULL DEFAULT 0,
	[Reply_number] int NULL DEFAULT 0,
	[View_number] int NULL DEFAULT 0,
	[Last_time] datetime NULL,
	[create_time] datetime NULL
)
;
CREATE TABLE [vote_question] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Title] nvarchar(500) NULL,
	[Type] nvarchar(20) NULL,
	[is_show] int NULL DEFAULT 0,
	[order] int NULL DEFAULT 0
)
;
CREATE TABLE [vote_options] (
	[id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[question_id] int NOT NULL DEFAULT 0,
	[name] nvarchar(255) NULL,
	[is_br] int NULL DEFAULT 0,
	[is_input] int NULL DEFAULT 0,
	[is_show] int NULL DEFAULT 1,
	[order] int NULL DEFAULT 0
)
;
CREATE TABLE [vote_feedback] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[User_id] int NULL DEFAULT 0,
	[Username] nvarchar(100) NULL,
	[Ip] nvarchar(50) NULL,
	[Addtime] datetime NULL
)
;
CREATE TABLE [vote_feedback_question] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[feedback_id] int NULL DEFAULT 0,
	[question_id] int NULL DEFAULT 0,
	[options_id] int NULL DEFAULT 0
)
;
CREATE TABLE [vote_feedback_input] (
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[feedback_id] int NULL DEFAULT 0,
	[options_id] int NULL DEFAULT 0,
	[value] ntext NULL
)
