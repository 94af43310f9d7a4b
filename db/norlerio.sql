-- Schema of the company server (PostgreSQL in place of the company's SQL Server).

create table tb_Company (
    fID serial primary key,
    fName varchar(100) not null,
    fAddress varchar(200),
    fCompanyID int not null unique,          -- 4th column: the print windows read column index 3
    fPhone varchar(50),
    fTransitAgreement text,
    fCreateEE varchar(50),                   -- creation code
    fIsTransPrintShowCount boolean not null default false
);

create table tb_Station (
    fUID serial primary key,
    fCompanyID int not null,
    fName varchar(100) not null,
    fAddress varchar(200),
    fPhone varchar(50),
    fMobile varchar(50),
    fPrintName varchar(100)
);

create table tb_Line (
    fLineID serial primary key,
    fStationID int not null,
    fIsSelf boolean not null,                -- own line (true) or outsourced line (false)
    fName varchar(100),
    fPhone varchar(50),
    fMobile varchar(50),
    fAddress varchar(200)
);

create table tb_LineCity (
    fID serial primary key,
    fLineID int not null,
    fCityName varchar(100) not null,
    fAddress varchar(200),
    fPhone varchar(50),
    fMobile varchar(50),
    fStationID int                           -- station that takes the goods for this city
);

create table tb_GoodsType (
    fGoodsTypeID serial primary key,
    fCompanyID int not null,
    fName varchar(100)
);

create table tTrans (
    fTransId varchar(50) primary key,
    fTransIdSplit varchar(50),
    fCompanyID int,
    fStationFrom int,
    fStationTo int,
    fTransTab varchar(50),
    fGoodsNo varchar(50),
    fInputDate timestamp,
    fOptPerson varchar(50),
    fOptName varchar(50),
    fOptRole varchar(50),
    fTransDate timestamp,
    fExpectArrivalDate timestamp,
    fSourcePlace varchar(100),
    fDestPlace varchar(100),
    fSendPerson varchar(100),
    fSendPhone varchar(50),
    fSendAddress varchar(200),
    fSendMobile varchar(50),
    fGetPerson varchar(100),
    fGetPhone varchar(50),
    fGetAddress varchar(200),
    fGetMobile varchar(50),
    fPayMode varchar(50),
    fReturn varchar(50),
    fServiceMode varchar(50),
    fGetMode varchar(50),
    fRemark varchar(200),
    fUpdRemark varchar(200),
    fInvalid varchar(10),
    fUpdState varchar(10),
    fState varchar(10),
    fSplitState varchar(10),
    fGoodsPack varchar(200),                 -- "name:pack/name:pack"
    fGoodsPackage varchar(200),
    fPieceNumber int,
    fWeight numeric(18,2),
    fVolumn numeric(18,2),
    fTotalInsurance numeric(18,2),
    fTotalTransPrice numeric(18,2),
    fTotalInsuranceValue numeric(18,2),
    fAssured varchar(10),
    fAssuredName varchar(100),
    fAssuredPhone varchar(50),
    fAssuredMobile varchar(50),
    fNowPay numeric(18,2),
    fReachPay numeric(18,2),
    fReturnPay numeric(18,2),
    fMonthPay numeric(18,2),
    fGetGoodsMoney numeric(18,2),
    fPayGoodsMoney numeric(18,2),
    fRakeoff numeric(18,2),
    fRakeoffBalance varchar(10),             -- 已付 / 未付
    fReachReturnPay numeric(18,2),
    fReachReturnPayBalance varchar(10),
    fReturnCount int,
    fReturnNumber varchar(50),
    fReturnRemark varchar(200)
);

create table tTransDetail (
    fID serial primary key,
    fTransId varchar(50) not null,
    fTransIdSplit varchar(50),
    fGoodID int,
    fChiClass varchar(50),
    fGoodName varchar(100),
    fGoodPackage varchar(50),
    fGoodPiece int,
    fFreightPerPiece numeric(18,2),
    fGoodWeight numeric(18,3),
    fUnit varchar(10),                       -- 公斤 / 吨
    fFreightPerWeight numeric(18,2),
    fGoodVolumn numeric(18,3),
    fFreightPerVolumn numeric(18,2),
    fFreightPrice numeric(18,2),
    fIsNeedInsurance varchar(10),
    fInsuranceValue numeric(18,2),
    fInsurancePrice numeric(18,2),
    fSayWorth numeric(18,2),
    fGetInsurancePrice numeric(18,2),
    fPackPrice numeric(18,2),
    fGetPrice numeric(18,2),
    fSendPrice numeric(18,2),
    fOtherPrice numeric(18,2),
    fTransferPrice numeric(18,2)
);

create table tAllot (
    fAllotId varchar(50) primary key,
    fCompanyID int,
    fStationID int,
    fInputDate timestamp,
    fAllotNum varchar(50),
    fAllotName varchar(100),
    fLineSource varchar(100),
    fLineDest varchar(100),
    fCarType varchar(50),
    fCarNumber varchar(50),
    fChauffeurName varchar(50),
    fChauffeurTel varchar(50),
    fDriverLicense varchar(50),
    fDrivingLicense varchar(50),
    fStartDate timestamp,
    fReceiveAddress varchar(200),
    fReceivePerson varchar(50),
    fReceivePhone varchar(50),
    fOptPerson varchar(50),
    fOptName varchar(50),
    fOptRole varchar(50),
    fRemark varchar(200),
    fSendToPerson varchar(50),
    fState varchar(10),
    fTransCount int,
    fPieceNumber int,
    fWeight numeric(18,2),
    fVolumn numeric(18,2),
    fTransPrice numeric(18,2),
    fAllTransPrice numeric(18,2),
    fPrintDate timestamp,
    fSubmitDate timestamp,
    fInsuranceNumber varchar(50),
    fPayPlace varchar(100),
    fPayMode varchar(50),
    fInsuranceValue numeric(18,2),
    fInsurance numeric(18,2),
    fTransferPrice numeric(18,2),
    fNowPay numeric(18,2),
    fReachPay numeric(18,2),
    fReturnPay numeric(18,2)
);

-- the waybills on an allot, with the allot's own amounts for each
create table tAllotDetail (
    fID serial primary key,
    fAllotId varchar(50) not null,
    fTransId varchar(50) not null,
    fGoodID int,
    fTransferPrice numeric(18,2),
    fSendPrice numeric(18,2),
    fGetPrice numeric(18,2),
    fOtherPrice numeric(18,2),
    fArrearPay numeric(18,2)
);
