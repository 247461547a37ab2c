-- 替代品：教师机（教师服务器）上的 MySQL 数据库 zxrdtser。原产品随教师端带一个嵌入的 MySQL，库文件是
-- zxrddata\mysql\data\zxrdtser\ 下的 MyISAM 表文件，存储过程不在源码里。这里按程序里的调用（001_BLL 的
-- MySql_Helper 各调用处）写出这些表和存储过程，在 Debian 的 MariaDB 上建库（start.sh 装入）。
-- 存储过程的参数顺序与 C# 加参数的顺序一致（连接串 CheckParameters=false 时按这个顺序 CALL），
-- 结果列名就是 C# 读的列名；C# 登记的 OUT 参数照样声明并赋值，但它读的是同名的结果列。
-- 脚本不放任何数据行：数据由教师端的导入 XmlToData.Xml2AllData 从题库（zxrddata\zxrditdata）写入。
-- 导入时 CreateDataTabel.CreateOperation 复制 operation_r 的 MyISAM 文件生成每个题型的 operation_{题型}，
-- 这里的库不在那个目录，所以 operation_r 作为模板建在这里，各题型的表由 start.sh 按题库的题型
-- 用 CREATE TABLE ... LIKE operation_r 建出（同 CreateOperation：题型表中的每个题型一张）。
-- 每次装入都重建整个库。

DROP DATABASE IF EXISTS zxrdtser;
CREATE DATABASE zxrdtser DEFAULT CHARACTER SET utf8mb4;
USE zxrdtser;

-- 系统参数：SysParaDataService（getValueByPara、Xml2Data、SetSysValueFromData），SysCurPCService.InitConntimes
CREATE TABLE parainfo (
  paraName  VARCHAR(100) NOT NULL PRIMARY KEY,
  paraValue TEXT,
  paraText  TEXT
) ENGINE=MyISAM;

-- 考生：SysUserService
CREATE TABLE sysuser (
  userNo          VARCHAR(50) NOT NULL,
  userPwd         VARCHAR(50),
  userName        VARCHAR(100),
  userClass       VARCHAR(100),
  userSex         VARCHAR(10),
  userAge         INT,
  userStats       INT,
  userCreditID    VARCHAR(50),
  userCardNo      VARCHAR(50),
  userPhoneNumber VARCHAR(50),
  userMemo        VARCHAR(255),
  KEY (userNo)
) ENGINE=MyISAM;

-- 机房电脑：SysCurPCService（saveSysPc、getSysPCList、getTop5Pc）
CREATE TABLE syspc (
  pcId      INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  pcName    VARCHAR(100),
  pcNo      VARCHAR(50),
  pcIP      VARCHAR(50),
  pcMac     VARCHAR(100),
  pcCode    VARCHAR(100),
  pcState   INT,
  pcLogTime DATETIME,
  pcLast    DATETIME,
  pcTest    VARCHAR(255),
  pcJqm     VARCHAR(100),
  pcStrZcm  VARCHAR(100),
  pcNumZcm  VARCHAR(100),
  pcIsReg   INT,
  pcMemo    VARCHAR(255)
) ENGINE=MyISAM;

-- 题型：QuesClassService.Xml2Data / getAllQuesClassDataList
CREATE TABLE quesclass (
  qId           INT,
  qClass        VARCHAR(20) NOT NULL,
  qExtension    VARCHAR(255),
  qCName        VARCHAR(100),
  qAnsExe       VARCHAR(255),
  qExeName      VARCHAR(255),
  qExeShortName VARCHAR(100),
  qRegKeyPath   VARCHAR(255),
  qPingMethod   VARCHAR(100),
  qScore        FLOAT,
  qNumber       INT,
  qTime         INT,
  qSubPath      VARCHAR(255),
  qPrefix       VARCHAR(255),
  qPostfix      VARCHAR(255),
  qNumCode      VARCHAR(20),
  qDemo         VARCHAR(100),
  KEY (qClass)
) ENGINE=MyISAM;

-- 单元：UnitInfoService.Xml2Data / GetUnitDataList
CREATE TABLE unitinfo (
  uNo        INT,
  uClass     VARCHAR(20),
  uName      VARCHAR(100),
  uQuesCount INT,
  uListStyle VARCHAR(10),
  uQNoList   TEXT,
  uDnameList TEXT
) ENGINE=MyISAM;

-- 考试：ExamDataService（eFixed=1 为题库的模拟考场，0 为教师出的考试；getLastExam）
CREATE TABLE examination (
  eId        INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  eNo        INT,
  eName      VARCHAR(100),
  eNum       INT,
  eQNoList   TEXT,
  eClassList TEXT,
  eValueList TEXT,
  eTime      INT,
  eTypeList  TEXT,
  eTypeNum   VARCHAR(255),
  eFixed     INT NOT NULL DEFAULT 0,
  eInitTime  TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP
) ENGINE=MyISAM;

-- 考试记录（教师监考看的表）：KaoshiService（saveKaoshi、getKaoshiList）；
-- 时间是文字 yyyy-MM-dd HH:mm:ss（ExamPub 用 StringOper.Time2Str 写 starttime）
CREATE TABLE kaoshi (
  pid       INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  userNo    VARCHAR(50),
  userName  VARCHAR(100),
  userClass VARCHAR(100),
  pcName    VARCHAR(100),
  pcIP      VARCHAR(50),
  starttime VARCHAR(20),
  overtime  VARCHAR(20),
  state     VARCHAR(20),
  ques      VARCHAR(255),
  score     VARCHAR(20),
  memo      VARCHAR(100),
  scorelist TEXT,
  userMemo  VARCHAR(255),
  KEY (memo)
) ENGINE=MyISAM;

-- 历史考试记录：KaoshiToHis 用 INSERT INTO historykaoshi SELECT * FROM kaoshi，列与 kaoshi 相同
CREATE TABLE historykaoshi (
  pid       INT NOT NULL,
  userNo    VARCHAR(50),
  userName  VARCHAR(100),
  userClass VARCHAR(100),
  pcName    VARCHAR(100),
  pcIP      VARCHAR(50),
  starttime VARCHAR(20),
  overtime  VARCHAR(20),
  state     VARCHAR(20),
  ques      VARCHAR(255),
  score     VARCHAR(20),
  memo      VARCHAR(100),
  scorelist TEXT,
  userMemo  VARCHAR(255),
  KEY (pid)
) ENGINE=MyISAM;

-- 题库文件（按6位文件编号，不带 .rar）：DataFileService
CREATE TABLE datafile (
  fileName VARCHAR(100) NOT NULL PRIMARY KEY,
  md5      VARCHAR(50),
  fileBin  LONGBLOB
) ENGINE=MyISAM;

-- 程序文件（带扩展名的文件名）：SysFile2Data；DataFileService 的 getDSysFile…ByName
CREATE TABLE sysfile (
  fileName  VARCHAR(200) NOT NULL PRIMARY KEY,
  filePath  VARCHAR(255),
  fileShort VARCHAR(10),
  fileBk    VARCHAR(255),
  md5       VARCHAR(50),
  fileBin   LONGBLOB
) ENGINE=MyISAM;

-- 界面样式：SysCtrlFaceService.GetCtrlFaceDataByName（颜色为 "R,G,B"）；导入不写这张表，
-- 原产品随教师端带它的 MyISAM 文件，这里由 start.sh 从界面样式文件 289038.rar 装入
CREATE TABLE sysctrlface (
  cName      VARCHAR(100) NOT NULL PRIMARY KEY,
  cCaption   VARCHAR(255),
  cLeft      INT,
  cTop       INT,
  cWidth     INT,
  cHeight    INT,
  cFontSize  FLOAT,
  cBackColor VARCHAR(20),
  cForeColor VARCHAR(20),
  cVisible   INT,
  cEnabled   INT,
  cPicture   VARCHAR(20),
  cTag       VARCHAR(255)
) ENGINE=MyISAM;

-- 操作题模板：CreateDataTabel.CreateOperation 由它生成 operation_{题型小写}；
-- QuestionService.AddOperationQuestion 写、getOperationDataByNo 读
CREATE TABLE operation_r (
  qNo           INT NOT NULL PRIMARY KEY,
  qCaption      VARCHAR(255),
  qClass        VARCHAR(20),
  qTitle        TEXT,
  qDescription  TEXT,
  qStAnswer     TEXT,
  qAnalysis     TEXT,
  oMainFileName VARCHAR(255),
  qInit         TEXT,
  qBack1        TEXT
) ENGINE=MyISAM;

DELIMITER $$

-- SysParaDataService.GetConSuccess：连得上就有一行 my_con，值为导入写的 connstate（未导入为 success）
CREATE PROCEDURE getConStat(OUT my_con VARCHAR(255))
BEGIN
  SET my_con = IFNULL((SELECT paraValue FROM parainfo WHERE paraName = 'connstate'), 'success');
  SELECT my_con;
END$$

-- SysParaDataService.GetSysValueFromData：@my_Value（OUT）、@para_Name
CREATE PROCEDURE getValueByPara(OUT my_Value TEXT, IN para_Name VARCHAR(100))
BEGIN
  SET my_Value = (SELECT paraValue FROM parainfo WHERE paraName = para_Name);
  SELECT my_Value;
END$$

-- SysCurPCService.GetSysPCList
CREATE PROCEDURE getSysPCList()
BEGIN
  SELECT * FROM syspc ORDER BY pcId;
END$$

-- SysCurPCService.GetTop5SysPC：最近保存过的5台
CREATE PROCEDURE getTop5Pc()
BEGIN
  SELECT * FROM syspc ORDER BY pcLast DESC, pcId DESC LIMIT 5;
END$$

-- SysCurPCService.SaveSysPC：有 pcId 时改那一行，没有时按 IP 找这台电脑，找不到就新加；
-- pcLogTime 为第一次保存的时间，pcLast 为最近一次
CREATE PROCEDURE saveSysPc(IN p_Id VARCHAR(20), IN p_Name VARCHAR(100), IN p_No VARCHAR(50), IN p_IP VARCHAR(50),
  IN p_Mac VARCHAR(100), IN p_State INT, IN p_Test VARCHAR(255), IN p_Jqm VARCHAR(100), IN p_StrZcm VARCHAR(100),
  IN p_NumZcm VARCHAR(100), IN p_IsReg INT, IN p_Memo VARCHAR(255), IN p_Code VARCHAR(100))
BEGIN
  DECLARE v_Id INT DEFAULT NULL;
  IF IFNULL(p_Id, '') <> '' THEN
    SET v_Id = (SELECT pcId FROM syspc WHERE pcId = p_Id);
  ELSE
    SET v_Id = (SELECT MIN(pcId) FROM syspc WHERE pcIP = p_IP);
  END IF;
  IF v_Id IS NULL THEN
    INSERT INTO syspc(pcName,pcNo,pcIP,pcMac,pcCode,pcState,pcLogTime,pcLast,pcTest,pcJqm,pcStrZcm,pcNumZcm,pcIsReg,pcMemo)
      VALUES(p_Name,p_No,p_IP,p_Mac,p_Code,p_State,NOW(),NOW(),p_Test,p_Jqm,p_StrZcm,p_NumZcm,p_IsReg,p_Memo);
  ELSE
    UPDATE syspc SET pcName=p_Name,pcNo=p_No,pcIP=p_IP,pcMac=p_Mac,pcCode=p_Code,pcState=p_State,pcLast=NOW(),
      pcTest=p_Test,pcJqm=p_Jqm,pcStrZcm=p_StrZcm,pcNumZcm=p_NumZcm,pcIsReg=p_IsReg,pcMemo=p_Memo
      WHERE pcId = v_Id;
  END IF;
END$$

-- KaoshiService.GetKaoshiList
CREATE PROCEDURE getKaoshiList()
BEGIN
  SELECT * FROM kaoshi ORDER BY pid;
END$$

-- KaoshiService.SaveKaoshi：memo 是一场考试的编号（ExamPub.setKaoshiScore 开考时新加一行，
-- SubmitScore 交卷时用同一 memo 再存，改状态、分数并记交卷时间）
CREATE PROCEDURE saveKaoshi(IN k_userNo VARCHAR(50), IN k_userName VARCHAR(100), IN k_userClass VARCHAR(100),
  IN k_pcName VARCHAR(100), IN k_pcIP VARCHAR(50), IN k_starttime VARCHAR(20), IN k_state VARCHAR(20),
  IN k_ques VARCHAR(255), IN k_score VARCHAR(20), IN k_memo VARCHAR(100), IN k_scorelist TEXT, IN k_userMemo VARCHAR(255))
BEGIN
  IF EXISTS(SELECT pid FROM kaoshi WHERE memo = k_memo) THEN
    UPDATE kaoshi SET state=k_state, score=k_score, scorelist=k_scorelist,
      overtime=DATE_FORMAT(NOW(), '%Y-%m-%d %H:%i:%s')
      WHERE memo = k_memo;
  ELSE
    INSERT INTO kaoshi(userNo,userName,userClass,pcName,pcIP,starttime,overtime,state,ques,score,memo,scorelist,userMemo)
      VALUES(k_userNo,k_userName,k_userClass,k_pcName,k_pcIP,k_starttime,'',k_state,k_ques,k_score,k_memo,k_scorelist,k_userMemo);
  END IF;
END$$

-- ExamDataService.GetExamByJiaoShi：教师最近出的一场考试
CREATE PROCEDURE getLastExam()
BEGIN
  SELECT * FROM examination WHERE eFixed = 0 ORDER BY eInitTime DESC, eId DESC LIMIT 1;
END$$

-- QuestionService.GetOprationFromData：@q_Class（题型小写）、@q_No，读 operation_{q_Class}
CREATE PROCEDURE getOperationDataByNo(IN q_Class VARCHAR(20), IN q_No INT)
BEGIN
  SET @opSql = CONCAT('SELECT * FROM `operation_', q_Class, '` WHERE qNo = ?');
  SET @opNo = q_No;
  PREPARE opStmt FROM @opSql;
  EXECUTE opStmt USING @opNo;
  DEALLOCATE PREPARE opStmt;
END$$

-- DataFileService.getDataFileMd5：6位编号的题库文件
CREATE PROCEDURE getDataFileMd5ByName(IN file_Name VARCHAR(255))
BEGIN
  SELECT md5 FROM datafile WHERE fileName = file_Name;
END$$

-- DataFileService.getDataFileMd5：其它文件名（程序文件）
CREATE PROCEDURE getDSysFileMd5ByName(IN file_Name VARCHAR(255))
BEGIN
  SELECT md5 FROM sysfile WHERE fileName = file_Name;
END$$

-- DataFileService.getDataFileByte：读结果列 fileBin
CREATE PROCEDURE getDataFileContentByName(IN file_Name VARCHAR(255))
BEGIN
  SELECT fileBin FROM datafile WHERE fileName = file_Name;
END$$

CREATE PROCEDURE getDSysFileContentByName(IN file_Name VARCHAR(255))
BEGIN
  SELECT fileBin FROM sysfile WHERE fileName = file_Name;
END$$

DELIMITER ;
