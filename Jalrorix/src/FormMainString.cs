/*
 * Holds the wording for the main window's messages, with one public string field per message and a
 * property of the same name minus the leading underscore wrapped around each field. Nothing here
 * assigns a value, so every string is null until outside code fills it in. Code can use either the
 * field or the property, because both read and write the same storage. The Chinese summaries above
 * the fields give the text each slot is meant to carry. Some messages are split into a part 1 and
 * a part 2 that nothing here joins.
 */
namespace Jalrorix
{
    /// <summary>
    /// There is no constructor and no initializer, so a new instance starts with every string null,
    /// and no accessor checks for null on get or set.
    /// </summary>
    public class FormMainString
    {
        /// <summary>
        /// 升级固件中...
        /// </summary>
        public string _FormMainUpdating;

        /// <summary>
        /// 升级成功，重启设备
        /// </summary>
        public string _FormMainUpdateSuccess;

        /// <summary>
        /// 更新失败
        /// </summary>
        public string _FormMainUpdateFail;

        /// <summary>
        ///  读取设备信息失败
        /// </summary>
        public string _FormMainReadDevInfoFail;

        /// <summary>
        /// 请将设备插在电脑上进行固件升级
        /// </summary>
        public string _FormMainPlugDevcieHint;

        /// <summary>
        /// 下载完成，开始升级
        /// </summary>
        public string _FormMainDownloading;

        /// <summary>
        /// 设备已离线，请连接设备！
        /// </summary>
        public string _FormMainDevOffLine;

        /// <summary>
        /// 同步数据失败
        /// </summary>
        public string _FormMainDataSyncFail;

        /// <summary>
        /// 确认退出客户端?
        /// </summary>
        public string _FormMainConfirmExit;

        /// <summary>
        /// 更多资讯请访问
        /// </summary>
        public string _FormMainLab_Web;

        /// <summary>
        /// This is the only field with no summary. It sits beside _FormMainLab_Web but is stored on
        /// its own, and like the rest it is null until something assigns it.
        /// </summary>
        public string _FormMainLinkLab_Web;

        /// <summary>
        /// 开始升级
        /// </summary>
        public string _FormMainBeginUpdate;

        /// <summary>
        /// 网络异常
        /// </summary>
        public string _FormMainBadNetWrok;

        /// <summary>
        /// 已绑定账号
        /// </summary>
        public string _FormMainAccountBinded;

        /// <summary>
        /// 下载固件出错
        /// </summary>
        public string _FormMainDownloadFail;

        /// <summary>
        /// 检测到有可升级固件
        /// </summary>
        public string _FormMainFindNewFirmwareVer1;

        /// <summary>
        /// 需要升级，现在升级嘛？
        /// </summary>
        public string _FormMainFindNewFirmwareVer2;

        /// <summary>
        ///  取 消
        /// </summary>
        public string _FormMainStringCancel;

        /// <summary>
        /// 确定
        /// </summary>
        public string _FormMainStringYes;

        /// <summary>
        /// 固件为最新版本
        /// </summary>
        public string _FormMainLatestFirmwareVer;

        /// <summary>
        /// 知道了
        /// </summary>
        public string _FormMainStringAlreadyKnow;

        /// <summary>
        /// 恢复出厂设置完成
        /// </summary>
        public string _FormMainResetComplete;

        /// <summary>
        /// 将擦除手环内所有数据包括闹铃，您确定要继续吗？
        /// </summary>
        public string _FormMainFactoryResetConfirm;

        /// <summary>
        /// 重启设备完成
        /// </summary>
        public string _FormMainStringComplete;

        /// <summary>
        /// 检测到有可用桌面端
        /// </summary>
        public string _FormMainFindNewSortVer1;

        /// <summary>
        /// 版本，需要升级，现在升级嘛？
        /// </summary>
        public string _FormMainFindNewSoftVer2;

        /// <summary>
        /// 桌面端为最新版本
        /// </summary>
        public string _FormMainLatestSoftVer;

        /// <summary>
        /// 确定退出客户端
        /// </summary>
        public string _FormMainCloseConfirm;

        /// <summary>
        /// 退出客户端
        /// </summary>
        public string _FormMainClose;

        /// <summary>
        /// 重启设备完成
        /// </summary>
        public string _FormMainRebootDeviceFinish;

        #region Property

        /// <summary>
        /// Each property below passes straight through to the matching public field. Writing the
        /// field directly and writing the property therefore give the same result, and no accessor
        /// notifies anyone, validates or trims.
        /// </summary>
        public string FormMainUpdating
        {
            get
            {
                // Returns null while nothing has assigned the field, so code that displays this
                // text should expect that.
                return _FormMainUpdating;
            }
            set
            {
                // Stores the value exactly as given, including null or an empty string, and
                // replaces any earlier text.
                _FormMainUpdating = value;
            }
        }

        public string FormMainUpdateSuccess
        {
            get
            {
                return _FormMainUpdateSuccess;
            }
            set
            {
                _FormMainUpdateSuccess = value;
            }
        }

        public string FormMainUpdateFail
        {
            get
            {
                return _FormMainUpdateFail;
            }
            set
            {
                _FormMainUpdateFail = value;
            }
        }

        public string FormMainReadDevInfoFail
        {
            get
            {
                return _FormMainReadDevInfoFail;
            }
            set
            {
                _FormMainReadDevInfoFail = value;
            }
        }

        /// <summary>
        /// The property keeps the same spelling as its field. Renaming one means renaming the other
        /// and any code that looks it up by that exact name.
        /// </summary>
        public string FormMainPlugDevcieHint
        {
            get
            {
                return _FormMainPlugDevcieHint;
            }
            set
            {
                _FormMainPlugDevcieHint = value;
            }
        }

        public string FormMainDownloading
        {
            get
            {
                return _FormMainDownloading;
            }
            set
            {
                _FormMainDownloading = value;
            }
        }

        /// <summary>
        /// Read and written like every other slot. Nothing here ties it to the device's actual
        /// connection state.
        /// </summary>
        public string FormMainDevOffLine
        {
            get
            {
                return _FormMainDevOffLine;
            }
            set
            {
                _FormMainDevOffLine = value;
            }
        }

        public string FormMainDataSyncFail
        {
            get
            {
                return _FormMainDataSyncFail;
            }
            set
            {
                _FormMainDataSyncFail = value;
            }
        }

        public string FormMainConfirmExit
        {
            get
            {
                return _FormMainConfirmExit;
            }
            set
            {
                _FormMainConfirmExit = value;
            }
        }

        /// <summary>
        /// FormMainLab_Web and FormMainLinkLab_Web are independent slots, so setting one leaves the
        /// other as it was.
        /// </summary>
        public string FormMainLab_Web
        {
            get
            {
                return _FormMainLab_Web;
            }
            set
            {
                _FormMainLab_Web = value;
            }
        }

        public string FormMainLinkLab_Web
        {
            get
            {
                return _FormMainLinkLab_Web;
            }
            set
            {
                _FormMainLinkLab_Web = value;
            }
        }

        public string FormMainBeginUpdate
        {
            get
            {
                return _FormMainBeginUpdate;
            }
            set
            {
                _FormMainBeginUpdate = value;
            }
        }

        public string FormMainBadNetWrok
        {
            get
            {
                return _FormMainBadNetWrok;
            }
            set
            {
                _FormMainBadNetWrok = value;
            }
        }

        public string FormMainAccountBinded
        {
            get
            {
                return _FormMainAccountBinded;
            }
            set
            {
                _FormMainAccountBinded = value;
            }
        }

        public string FormMainDownloadFail
        {
            get
            {
                return _FormMainDownloadFail;
            }
            set
            {
                _FormMainDownloadFail = value;
            }
        }

        /// <summary>
        /// FormMainFindNewFirmwareVer1 and FormMainFindNewFirmwareVer2 are stored separately. Any
        /// text placed between them, and the joining itself, is left to the caller.
        /// </summary>
        public string FormMainFindNewFirmwareVer1
        {
            get
            {
                return _FormMainFindNewFirmwareVer1;
            }
            set
            {
                _FormMainFindNewFirmwareVer1 = value;
            }
        }

        public string FormMainFindNewFirmwareVer2
        {
            get
            {
                return _FormMainFindNewFirmwareVer2;
            }
            set
            {
                _FormMainFindNewFirmwareVer2 = value;
            }
        }

        /// <summary>
        /// FormMainStringCancel and FormMainStringYes hold the two dialog button captions described
        /// in the summaries. They are stored independently, so one can be set while the other stays
        /// null.
        /// </summary>
        public string FormMainStringCancel
        {
            get
            {
                return _FormMainStringCancel;
            }
            set
            {
                _FormMainStringCancel = value;
            }
        }

        /// <summary>
        /// FormMessageBox asks AppContext.GetString for the key "FormMainStringYes", which has
        /// exactly this property's spelling. Changing the name here therefore needs a matching
        /// change at that call.
        /// </summary>
        public string FormMainStringYes
        {
            get
            {
                return _FormMainStringYes;
            }
            set
            {
                _FormMainStringYes = value;
            }
        }

        public string FormMainLatestFirmwareVer
        {
            get
            {
                return _FormMainLatestFirmwareVer;
            }
            set
            {
                _FormMainLatestFirmwareVer = value;
            }
        }

        public string FormMainStringAlreadyKnow
        {
            get
            {
                return _FormMainStringAlreadyKnow;
            }
            set
            {
                _FormMainStringAlreadyKnow = value;
            }
        }

        public string FormMainResetComplete
        {
            get
            {
                return _FormMainResetComplete;
            }
            set
            {
                _FormMainResetComplete = value;
            }
        }

        /// <summary>
        /// Holds only the wording of the question asked before a factory reset. The answer and the
        /// reset itself are handled elsewhere.
        /// </summary>
        public string FormMainFactoryResetConfirm
        {
            get
            {
                return _FormMainFactoryResetConfirm;
            }
            set
            {
                _FormMainFactoryResetConfirm = value;
            }
        }

        /// <summary>
        /// FormMainStringComplete and FormMainRebootDeviceFinish carry the same summary but are
        /// separate fields. Each must be set on its own for it to be non-null.
        /// </summary>
        public string FormMainStringComplete
        {
            get
            {
                return _FormMainStringComplete;
            }
            set
            {
                _FormMainStringComplete = value;
            }
        }

        /// <summary>
        /// This pair is spelled FormMainFindNewSortVer1 and FormMainFindNewSoftVer2. Any code that
        /// refers to them by name has to use exactly these spellings, not a shared pattern.
        /// </summary>
        public string FormMainFindNewSortVer1
        {
            get
            {
                return _FormMainFindNewSortVer1;
            }
            set
            {
                _FormMainFindNewSortVer1 = value;
            }
        }

        public string FormMainFindNewSoftVer2
        {
            get
            {
                return _FormMainFindNewSoftVer2;
            }
            set
            {
                _FormMainFindNewSoftVer2 = value;
            }
        }

        public string FormMainLatestSoftVer
        {
            get
            {
                return _FormMainLatestSoftVer;
            }
            set
            {
                _FormMainLatestSoftVer = value;
            }
        }

        /// <summary>
        /// FormMainCloseConfirm is a separate slot from FormMainConfirmExit, even though both
        /// summaries ask about quitting the client. Each is read and written on its own.
        /// </summary>
        public string FormMainCloseConfirm
        {
            get
            {
                return _FormMainCloseConfirm;
            }
            set
            {
                _FormMainCloseConfirm = value;
            }
        }

        /// <summary>
        /// Holds the text for the exit action, kept apart from the confirmation question stored in
        /// FormMainCloseConfirm.
        /// </summary>
        public string FormMainClose
        {
            get
            {
                return _FormMainClose;
            }
            set
            {
                _FormMainClose = value;
            }
        }

        public string FormMainRebootDeviceFinish
        {
            get
            {
                return _FormMainRebootDeviceFinish;
            }
            set
            {
                _FormMainRebootDeviceFinish = value;
            }
        }

        #endregion

    }
}
