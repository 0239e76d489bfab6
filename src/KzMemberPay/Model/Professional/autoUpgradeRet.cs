/*
 * Data holders for an automatic-upgrade response. autoUpgradeRet carries one autoUpgrade payload
 * plus return-code, logic-code and message strings, and autoUpgradeRetData wraps a payload under
 * baseMapResponse. The classes only get and set values. Every backing field starts non-null, as an
 * empty string or a new autoUpgrade, so a freshly built object reads without null checks unless a
 * setter is handed null.
 */
using System;

namespace KzMemberPay.Model.Professional
{
    #region 自动升级
    public class autoUpgradeRet
    {
        /// <summary>
        /// Reads and writes _basePlatformResponseData, so the name result and the field name differ
        /// for the same value.
        /// </summary>
        public autoUpgrade result
        {
            set { this._basePlatformResponseData = value; }
            get { return this._basePlatformResponseData; }
        }
        /// <summary>
        /// Backed by _resultCode, not by a field named after retCode.
        /// </summary>
        public String retCode
        {
            set { this._resultCode = value; }
            get { return this._resultCode; }
        }
        public String logicCode
        {
            set { this._logicCode = value; }
            get { return this._logicCode; }
        }
        public String resultMsg
        {
            set { this._resultMsg = value; }
            get { return this._resultMsg; }
        }
        /// <summary>
        /// Starting with an instance lets callers read result.currentVersion at once; setting
        /// result to null removes that guarantee.
        /// </summary>
        private autoUpgrade _basePlatformResponseData = new autoUpgrade();
        private String _resultCode = String.Empty;
        private String _logicCode = String.Empty;
        private String _resultMsg = String.Empty;
    }
    public class autoUpgradeRetData
    {
        public autoUpgrade baseMapResponse
        {
            set { this._baseMapResponse = value; }
            get { return this._baseMapResponse; }
        }
        private autoUpgrade _baseMapResponse = new autoUpgrade();
    }
    public class autoUpgrade
    {
        public string currentVersion
        {
            set { this._currentVersion = value; }
            get { return this._currentVersion; }
        }
        public string upVersion
        {
            set { this._upVersion = value; }
            get { return this._upVersion; }
        }
        public string operName
        {
            set { this._operName = value; }
            get { return this._operName; }
        }
        public string operId
        {
            set { this._operId = value; }
            get { return this._operId; }
        }
        public string merchantId
        {
            set { this._merchantId = value; }
            get { return this._merchantId; }
        }
        public string shopId
        {
            set { this._shopId = value; }
            get { return this._shopId; }
        }
        public string keyt
        {
            set { this._keyt = value; }
            get { return this._keyt; }
        }
        /// <summary>
        /// Each string starts as String.Empty, so unset values read as "" rather than null.
        /// </summary>
        private string _currentVersion = String.Empty;
        private string _upVersion = String.Empty;
        private string _merchantId = String.Empty;
        private string _shopId = String.Empty;
        private string _operId = String.Empty;
        private string _operName = String.Empty;
        private string _keyt = String.Empty;
    }
    #endregion
}
