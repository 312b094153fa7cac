CREATE TABLE Baike (ID INTEGER PRIMARY KEY, Tittle TEXT, UserId INTEGER, UserName TEXT, AddTime DATETIME, UpdateTime DATETIME,
  Status INTEGER, Contents TEXT, Reference TEXT, Btype TEXT, Extend TEXT, Classification TEXT, Editnumb INTEGER);
CREATE TABLE BaikeEdit (ID INTEGER PRIMARY KEY, Tittle TEXT, UserId INTEGER, UserName TEXT, EditTime DATETIME,
  Contents TEXT, Btype TEXT, Extend TEXT, Reference TEXT, Status INTEGER, Why TEXT);
CREATE TABLE Users (UserID INTEGER PRIMARY KEY, UserName TEXT, UserPwd TEXT);
