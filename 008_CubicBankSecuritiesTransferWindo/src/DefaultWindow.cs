/*
 * Runs a WPF window that moves funds between the bound trading account and its linked bank
 * accounts, queries bank balances and lists the day's transfer orders. When AcctID changes, the
 * window reloads the bank list, restores that account's cached transfer rows and re-fetches the
 * withdrawable amount. On first activation it subscribes to pushed account messages and loads
 * today's orders into a per-account cache. The transfer and balance commands all go through
 * ProcessTranslateOrder, which picks a password kind, shows a confirmation dialog and sends the
 * order. Pushed execution reports then update or append rows in both the shown list and the cache,
 * with changes to bound properties and collections from asynchronous callbacks posted to the
 * dispatcher.
 */
using Cubic.Account;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using Protocol;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using Cubic.Business;

namespace Cubic.BankSecuritiesTransferWindow
{
	public class DefaultWindow : WindowBase
	{
		/// <summary>
		/// Account whose data the window shows. After Loaded, DefaultWindow_AcctIDChanged is
		/// subscribed to AcctIDChanged and reloads banks, rows and amounts for the new value; a
		/// null account leaves everything as it was and disables every command.
		/// </summary>
		public static readonly DependencyProperty AcctIDProperty = DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(DefaultWindow), new FrameworkPropertyMetadata(
			default(AccountInfo), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
			DefaultPropertyChangedCallback));
		public AccountInfo AcctID
		{
			get { return (AccountInfo)GetValue(AcctIDProperty); }
			set { SetValue(AcctIDProperty, value); }
		}
        /// <summary>
        /// Subscribed in DefaultWindow_Loaded, only after the first manual call to
        /// DefaultWindow_AcctIDChanged.
        /// </summary>
        public event PropertyChangedHandler AcctIDChanged;

		/// <summary>
		/// Amount typed by the user, registered under the name TransferAmount. The transfer
		/// handlers reject null or zero, CheckBalanceHandler forces it to 0, and an account change
		/// resets it to 0.
		/// </summary>
		public static readonly DependencyProperty TranslationAmountProperty = DependencyProperty.Register("TransferAmount", typeof(double?), typeof(DefaultWindow), new FrameworkPropertyMetadata(
			0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
			DefaultPropertyChangedCallback));
		public double? TransferAmount
		{
			get { return (double?)GetValue(TranslationAmountProperty); }
			set { SetValue(TranslationAmountProperty, value); }
		}

		/// <summary>
		/// Bank accounts linked to AcctID, rebuilt by QueryAccountBankDetails; entries with a blank
		/// bank id or name are dropped.
		/// </summary>
		public static readonly DependencyProperty BanksProperty = DependencyProperty.Register("Banks", typeof(ObservableCollection<BankModel>), typeof(DefaultWindow), new FrameworkPropertyMetadata(
			default(ObservableCollection<BankModel>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
			DefaultPropertyChangedCallback));
		public ObservableCollection<BankModel> Banks
		{
			get { return (ObservableCollection<BankModel>)GetValue(BanksProperty); }
			set { SetValue(BanksProperty, value); }
		}
        public event PropertyChangedHandler BanksChanged;

		/// <summary>
		/// Bank the order is sent to; ProcessTranslateOrder refuses to continue while it is null,
		/// and its BankId selects the matching transfer parameter.
		/// </summary>
		public static readonly DependencyProperty SelectedBankProperty = DependencyProperty.Register("SelectedBank", typeof(BankModel), typeof(DefaultWindow), new FrameworkPropertyMetadata(
			default(BankModel), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
			DefaultPropertyChangedCallback));
		public BankModel SelectedBank
		{
			get { return (BankModel)GetValue(SelectedBankProperty); }
			set { SetValue(SelectedBankProperty, value); }
		}
        /// <summary>
        /// Caption for the amount field; DefaultWindow_AcctIDChanged picks one of two strings
        /// depending on whether AcctAttribute is 'S'.
        /// </summary>
        public static readonly DependencyProperty AccountDescrptionProperty = DependencyProperty.Register("AccountDescrption", typeof(string), typeof(DefaultWindow), new FrameworkPropertyMetadata(
		"券商可转金额",
		FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
		DefaultPropertyChangedCallback));

        public string AccountDescrption
        {
            get { return (string)GetValue(AccountDescrptionProperty); }
            set { SetValue(AccountDescrptionProperty, value); }
        }

		/// <summary>
		/// Withdrawable amount from the QRYAccountFetchUsableAmt query. It is null while a query is
		/// pending and when the answer's InternalAcctId differs from the request's.
		/// </summary>
		public static readonly DependencyProperty PositionTransferAmtProperty = DependencyProperty.Register("PositionTransferAmt", typeof(double?), typeof(DefaultWindow), new FrameworkPropertyMetadata(
			default(double?), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
			DefaultPropertyChangedCallback));
		public double? PositionTransferAmt
		{
			get { return (double?)GetValue(PositionTransferAmtProperty); }
			set { SetValue(PositionTransferAmtProperty, value); }
		}

		/// <summary>
		/// Copied from AcctID on account change and sent with the bank account query and the
		/// transfer order.
		/// </summary>
		public static readonly DependencyProperty CurrencyIDProperty = DependencyProperty.Register("CurrencyID", typeof(string), typeof(DefaultWindow), new FrameworkPropertyMetadata(
			null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
			DefaultPropertyChangedCallback));
		public string CurrencyID
		{
			get { return (string)GetValue(CurrencyIDProperty); }
			set { SetValue(CurrencyIDProperty, value); }
		}

		/// <summary>
		/// Rows shown for the current account. On account change it is replaced by a new collection
		/// built from the cached list, so the two share row objects but not the list itself.
		/// </summary>
		public static readonly DependencyProperty TranslateDetailsProperty = DependencyProperty.Register("TransferDetails", typeof(ObservableCollection<TransferDetail>), typeof(DefaultWindow), new FrameworkPropertyMetadata(
			default(ObservableCollection<TransferDetail>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
			DefaultPropertyChangedCallback));
		public ObservableCollection<TransferDetail> TransferDetails
		{
			get { return (ObservableCollection<TransferDetail>)GetValue(TranslateDetailsProperty); }
			set { SetValue(TranslateDetailsProperty, value); }
		}

		public static readonly DependencyProperty SelectedTransferDetailItemProperty = DependencyProperty.Register("SelectedTransferDetailItem", typeof(TransferDetail), typeof(DefaultWindow), new FrameworkPropertyMetadata(
			default(TransferDetail), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
			DefaultPropertyChangedCallback));
		public TransferDetail SelectedTransferDetailItem
		{
			get { return (TransferDetail)GetValue(SelectedTransferDetailItemProperty); }
			set { SetValue(SelectedTransferDetailItemProperty, value); }
		}
        public event PropertyChangedHandler SelectedTransferDetailItemChanged;

		/// <summary>
		/// Per-account cache of transfer rows, keyed by AccountInfo. QueryTodayTradeDetails
		/// replaces an account's list when its answer has rows, and AccountChangedRTSHandler
		/// appends unmatched pushes, so switching back to an account restores its rows without a
		/// new query.
		/// </summary>
		private Dictionary<AccountInfo, List<TransferDetail>> _allAccountsTransferDetail = new Dictionary<AccountInfo, List<TransferDetail>>();
		public DefaultWindow()
		{
			// Loads the XAML into this instance; all data setup waits for Loaded.
			System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
			
			this.Loaded += DefaultWindow_Loaded;
		}

		void DefaultWindow_Loaded(object sender, RoutedEventArgs e)
		{
			// Must exist before DefaultWindow_AcctIDChanged runs below, because that handler calls
			// Clear on it.
			TransferDetails = new System.Collections.ObjectModel.ObservableCollection<TransferDetail>();

			// Every command uses HasInternalAccID as its can-execute check, so all of them are
			// disabled while AcctID is null.
			QueryTradeDetails = new DelegateCommand(QueryTodayTradeDetails, HasInternalAccID);
			SyncAccount = new DelegateCommand(SyncAccountHandler, HasInternalAccID);
			TransferFromBrokerages = new DelegateCommand(TransferFromBrokeragesHandler, HasInternalAccID);
			TransferToBrokerages = new DelegateCommand(TransferToBrokeragesHandler, HasInternalAccID);
			CheckBalance = new DelegateCommand(CheckBalanceHandler, HasInternalAccID);

			// Created before the account handler, which schedules QueryAccountBankDetails that
			// clears and fills this collection.
			Banks = new System.Collections.ObjectModel.ObservableCollection<BankModel>();

            // Blocking query for bank transfer parameters. A failed or mistyped answer leaves
            // _bankTransferParas null, in which case a transfer to the brokerage always asks for
            // the bank password and amount.
            var req = new QRYBankTransferParaREQ();
            var ans = GlobalInfo.RequestCenter.ReqCenter.Request(req, Cubic.Connection.Timeout.Short) as QRYBankTransferParaANS;

			_bankTransferParas = ans != null ? ans.BankTransferParasGroup : null;

			// Handles an account already bound before Loaded; later changes arrive through the
			// event subscribed next.
			DefaultWindow_AcctIDChanged();

			AcctIDChanged += DefaultWindow_AcctIDChanged;
		}

		private bool HasInternalAccID()
		{
			return AcctID != null;
		}

		void DefaultWindow_AcctIDChanged()
		{
			if (AcctID != null)
			{
                // An AcctAttribute of 'S' selects the first caption; any other value selects the
                // second.
                this.AccountDescrption = AcctID.AcctAttribute == 'S' ? "券商可转金额" : "参考转账金额";
                this.CurrencyID = AcctID.CurrencyID;

                // Posted with BeginInvoke so the blocking bank query runs after this handler
                // returns rather than inside it.
                CommonDispatcher.Dispatcher.BeginInvoke(new Action(() => { QueryAccountBankDetails(); }));
				TransferAmount = 0.0;

				// Because the shown collection is a copy of the cached list, clearing it never
				// empties the cache. With no cache entry for the account the list simply stays
				// empty.
				TransferDetails.Clear();
				if (_allAccountsTransferDetail.ContainsKey(AcctID))
				{
					TransferDetails = new ObservableCollection<TransferDetail>(_allAccountsTransferDetail[AcctID]);
				}

				// Cleared first so the previous account's amount is not shown while the new query
				// is pending.
				this.PositionTransferAmt = null;

				var accountFetchAmtReq = new QRYAccountFetchUsableAmtREQ()
				{
					InternalAcctId = this.AcctID.InternalAcctId
				};
				// Asynchronous query. The callback marshals onto the dispatcher and compares the
				// answer with the captured request, so an answer carrying another account id
				// clears the amount instead of showing it.
				GlobalInfo.RequestCenter.ReqCenter.Request<QRYAccountFetchUsableAmtANS>(accountFetchAmtReq, accountFetchAmtANS =>
				{
					CommonDispatcher.Dispatcher.Invoke(new Action(() =>
					{
						if (accountFetchAmtReq.InternalAcctId == accountFetchAmtANS.InternalAcctId)
						{
							this.PositionTransferAmt = accountFetchAmtANS.FetchUsableAmt;
						}
						else
						{
							this.PositionTransferAmt = null;
						}
					}));
				}, Cubic.Connection.Timeout.Short);
			}
		}

		/// <summary>
		/// First activation subscribes to pushed account messages, which OnDispose removes again,
		/// and loads today's orders.
		/// </summary>
		protected override void OnFirstActived()
		{
			base.OnFirstActived();

            AccountCenter.Instance.AccountRTSEvent += AccountChangedRTSHandler;

			// With no account bound at this point, nothing is loaded.
			QueryTodayTradeDetails();
		}

		/// <summary>
		/// Rebuilds Banks with a blocking query for the account's currency, InternalAcctId and
		/// ThirdSystemId. SelectedBank is cleared first and then set to the first kept entry; for
		/// example an answer of three entries where one has a blank BankName yields two banks, and
		/// the first is selected. An exception is shown in an error box through the dispatcher.
		/// </summary>
		void QueryAccountBankDetails()
		{
			if (AcctID == null)
				return;

            try
            {
                {
                    Banks.Clear();
                    SelectedBank = null;

                    var req = new QRYBankAccountREQ()
					{
						CurrencyID = this.CurrencyID,
                        InternalAcctId = this.AcctID.InternalAcctId,
                        ThirdSystemId = this.AcctID.ThirdSystemId
					};
                    var ib = Business.BusinessCenter.RequestCenter.Request(req, Cubic.Connection.Timeout.Short);
                    var ans = ib as QRYBankAccountANS;
                    if (ans != null && ans.GroupBankAccountANSGroup != null)
                    {
                        foreach (var item in ans.GroupBankAccountANSGroup)
                        {
                            if (item != null && !string.IsNullOrWhiteSpace(item.BankID)
                                && !string.IsNullOrWhiteSpace(item.BankName))
                            {
                                Banks.Add(new BankModel()
                                {
                                    BankId = item.BankID,
                                    BankAccountId = item.BankAcctID,
                                    BankName = item.BankName
                                });
                            }
                        }
                    }

                    SelectedBank = Banks.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                CommonDispatcher.Dispatcher.Invoke(new Action<Exception>(delegate(Exception e)
                {
                    MessageBox.Show(e.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                }), ex);
            }
		}

		/// <summary>
		/// Builds Banks from an answer passed in, with the same filtering as
		/// QueryAccountBankDetails. It ends with SelectedBank at the first kept entry, or null when
		/// none remain.
		/// </summary>
		void BankAccountReqCallback(QRYBankAccountANS ans)
		{
			Banks.Clear();

			if (ans != null && ans.GroupBankAccountANSGroup != null)
			{
				foreach (var item in ans.GroupBankAccountANSGroup)
				{
					if (item != null && !string.IsNullOrWhiteSpace(item.BankID)
						&& !string.IsNullOrWhiteSpace(item.BankName))
					{
						Banks.Add(new BankModel()
						{
							BankId = item.BankID,
							BankAccountId = item.BankAcctID,
							BankName = item.BankName
						});
					}
				}
			}

			SelectedBank = Banks.FirstOrDefault();
		}

		/// <summary>
		/// Asynchronously loads today's transfer orders for the current account into the cache and
		/// the shown list.
		/// </summary>
		void QueryTodayTradeDetails()
		{
			if (AcctID == null)
				return;

            var req = new QRYBankTransOrderREQ() 
            { 
                QueryFlag='T', 
                InternalAcctId=AcctID.InternalAcctId
            };
			// The account is captured so the callback files rows under the account the request was
			// sent for, even if AcctID changes before the answer arrives.
			var thiz = AcctID;
			Business.BusinessCenter.RequestCenter.Request(req, (RequestCallback)delegate(IBusinessMessage ib)
			{
				var ans = ib as QRYBankTransOrderANS;
				if (ans != null)
				{
					// An empty or missing group returns early, leaving both the cache and the
					// shown rows as they were.
					if (ans.BankTransOrderGroup == null || !ans.BankTransOrderGroup.Any())
					{
						return;
					}

					// The cache list is replaced outright, while the shown list is changed through
					// posted actions. Posted actions run in order, so the clear always runs before
					// the adds that follow it.
					_allAccountsTransferDetail[thiz] = new List<TransferDetail>();

					CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
					{
						TransferDetails.Clear();
					}));

					foreach (var item in ans.BankTransOrderGroup)
					{
						// BankName falls back to BankID when blank. OrderAmt is null for balance
						// checks, which carry no amount.
						var newItem = new TransferDetail()
						{
							BankName = string.IsNullOrWhiteSpace((string)item.BankName) ? item.BankID : item.BankName,
							ContractNo = item.ContractNo,
							CurrencyID = item.CurrencyID,
							OrderAmt = (int)item.SaveFetchFlag == (int)SaveFetchFlag.CheckBalance ? null : (double?)item.orderAmt,
							SaveFetchFlag = item.SaveFetchFlag,
							Sponsor = item.Sponsor,
							OrderTime = DateTimeHelper.ToDateTime(item.OrderTime),
							TransStatus = item.TransStatus,
							BankBalance = item.BankBalance,
                            Memo = item.memo
						};

						// The same row object goes into the cache and the shown list, so later
						// pushes that change it affect both.
						_allAccountsTransferDetail[thiz].Add(newItem);

						CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
						{
							TransferDetails.Add(newItem);
						}));
					}
				}
			}, Cubic.Connection.Timeout.Short);
		}

		/// <summary>
		/// Validates the bank, picks the password kind from the order type and sends the order
		/// after confirmation. From-brokerage keeps AcctPasswd and balance checks use BankPasswd.
		/// To-brokerage uses BankPasswdAndAmt unless a parameter for this ThirdSystemId and BankID
		/// has BankPwdCheckFlag 1, in which case it uses NoBankPasswd.
		/// </summary>
		private void ProcessTranslateOrder(short saveFetchFlag)
		{
			if (SelectedBank == null)
			{
				MessageBox.Show("请选择银行！");
				return;
			}

			PasswdType passwdType = PasswdType.AcctPasswd;
			if (saveFetchFlag == (Int16)SaveFetchFlag.CheckBalance)
			{
				passwdType = PasswdType.BankPasswd;
			}

			if (saveFetchFlag == (Int16)SaveFetchFlag.Transfer_ToBrokerage)
			{
				passwdType = PasswdType.BankPasswdAndAmt;

				if (_bankTransferParas != null)
				{
					// The first parameter matching both the account's ThirdSystemId and the
					// selected BankId wins.
					var thisPara = _bankTransferParas.FirstOrDefault(x => (string)x.ThirdSystemId == AcctID.ThirdSystemId && (string)x.BankID == SelectedBank.BankId);

					if (thisPara != null && (int)thisPara.BankPwdCheckFlag == 1)
					{
						passwdType = PasswdType.NoBankPasswd;
					}
				}
			}

			// Modal confirmation dialog. TransferAmount.Value needs a value here; the transfer
			// handlers check HasValue, and the balance handler sets it to 0 first.
			var ct = new ConfirmTransfer(saveFetchFlag,
				AcctID.AcctID,
				CurrencyID,
				SelectedBank.BankName,
				TransferAmount.Value,
				passwdType);
			ct.ShowDialog(this.Window);

			// The order is sent only when the dialog reports success; otherwise nothing is sent.
			if (ct.IsSuccess)
			{
                // Each password from the dialog is Base64-decoded and then AES-encrypted; an empty
                // password is sent as an empty string. A blank bank name falls back to the bank
                // id.
                var req = new TRDBankTransOrderREQ()
                {
                    AcctPwd = string.IsNullOrEmpty(ct.AccountPassword) ? string.Empty : Encryption.EncryptManager.GetEncryptUtil(Encryption.EncryptAlgorithms.AES).Encrypt(Encryption.EncryptManager.GetEncryptUtil(Encryption.EncryptAlgorithms.Base64).Decrypt(ct.AccountPassword)),
                    CurrencyID = this.CurrencyID,
                    InternalAcctId = this.AcctID.InternalAcctId,
                    TransferAmt = this.TransferAmount,
                    BankID = SelectedBank.BankId,
                    BankName = string.IsNullOrEmpty(SelectedBank.BankName) ? SelectedBank.BankId : SelectedBank.BankName,
                    BankPwd = string.IsNullOrEmpty(ct.BankPasswd) ? string.Empty : Encryption.EncryptManager.GetEncryptUtil(Encryption.EncryptAlgorithms.AES).Encrypt(Encryption.EncryptManager.GetEncryptUtil(Encryption.EncryptAlgorithms.Base64).Decrypt(ct.BankPasswd)),
                    SaveFetchFlag = saveFetchFlag
				};
                // Blocking request on the trade service. The box shows the success text for
                // ErrorMessages.SUCCESS and the server's ErrMsg for any other code.
                var ans = ConnectionHelper.Request<TRDBankTransOrderANS>(Business.BusinessCenter.ConnectionCenter, NorraBex.Service.ConstService.Trade_CNS, req, Cubic.Connection.Timeout.Short);

                MessageBox.Show(ans.ErrorMessage.ErrCode==ErrorMessages.SUCCESS? "操作已提交" : (ans.ErrorMessage.ErrMsg).ToString());
			}
		}

		/// <summary>
		/// Removes the push handler added in OnFirstActived.
		/// </summary>
		public override void OnDispose()
		{
			base.OnDispose();

			AccountCenter.Instance.AccountRTSEvent -= AccountChangedRTSHandler;
		}

		public static readonly DependencyProperty TransferToBrokeragesProperty = DependencyProperty.Register("TransferToBrokerages", typeof(ICommand), typeof(DefaultWindow), new FrameworkPropertyMetadata(
			DefaultControlCommandChangedCallback));
		public ICommand TransferToBrokerages
		{
			get { return (ICommand)GetValue(TransferToBrokeragesProperty); }
			set { SetValue(TransferToBrokeragesProperty, value); }
		}
		/// <summary>
		/// Rejects a null or zero amount before building a to-brokerage order.
		/// </summary>
		void TransferToBrokeragesHandler()
		{
			if (!TransferAmount.HasValue || TransferAmount == 0)
			{
				MessageBox.Show("转账金额不能为空", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}

			ProcessTranslateOrder((short)SaveFetchFlag.Transfer_ToBrokerage);
		}

		public static readonly DependencyProperty TransferFromBrokeragesProperty = DependencyProperty.Register("TransferFromBrokerages", typeof(ICommand), typeof(DefaultWindow), new FrameworkPropertyMetadata(
			DefaultControlCommandChangedCallback));
		public ICommand TransferFromBrokerages
		{
			get { return (ICommand)GetValue(TransferFromBrokeragesProperty); }
			set { SetValue(TransferFromBrokeragesProperty, value); }
		}
		/// <summary>
		/// Same amount check as the to-brokerage handler, but sends a from-brokerage order.
		/// </summary>
		void TransferFromBrokeragesHandler()
		{
			if (!TransferAmount.HasValue || TransferAmount == 0)
			{
				MessageBox.Show("转账金额不能为空", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}

			ProcessTranslateOrder((short)SaveFetchFlag.Transfer_FromBrokerage);
		}

		public static readonly DependencyProperty CheckBalanceProperty = DependencyProperty.Register("CheckBalance", typeof(ICommand), typeof(DefaultWindow), new FrameworkPropertyMetadata(
			DefaultControlCommandChangedCallback));
		public ICommand CheckBalance
		{
			get { return (ICommand)GetValue(CheckBalanceProperty); }
			set { SetValue(CheckBalanceProperty, value); }
		}
		/// <summary>
		/// The amount is forced to 0 so ProcessTranslateOrder can read TransferAmount.Value;
		/// balance-check rows show no amount.
		/// </summary>
		void CheckBalanceHandler()
		{
			TransferAmount = 0;

			ProcessTranslateOrder((short)SaveFetchFlag.CheckBalance);
		}

		public static readonly DependencyProperty SyncAccountProperty = DependencyProperty.Register("SyncAccount", typeof(ICommand), typeof(DefaultWindow), new FrameworkPropertyMetadata(
			DefaultControlCommandChangedCallback));
		public ICommand SyncAccount
		{
			get { return (ICommand)GetValue(SyncAccountProperty); }
			set { SetValue(SyncAccountProperty, value); }
		}
		/// <summary>
		/// Sends the bank account query as a blocking call with currency and InternalAcctId but no
		/// ThirdSystemId; neither Banks nor SelectedBank is changed.
		/// </summary>
		void SyncAccountHandler()
		{
            var req = new QRYBankAccountREQ()
			{
				CurrencyID = this.CurrencyID,
				InternalAcctId = this.AcctID.InternalAcctId
			};
            var ib = Business.BusinessCenter.RequestCenter.Request(req, Cubic.Connection.Timeout.Short);
            var ans = ib as QRYBankAccountANS;
            if (ans != null && ans.GroupBankAccountANSGroup != null)
            {
                foreach (var item in ans.GroupBankAccountANSGroup)
                {

                }
            }
		}

		public static readonly DependencyProperty QueryTradeDetailsProperty = DependencyProperty.Register("QueryTradeDetails", typeof(ICommand), typeof(DefaultWindow), new FrameworkPropertyMetadata(
			DefaultControlCommandChangedCallback));
		public ICommand QueryTradeDetails
		{
			get { return (ICommand)GetValue(QueryTradeDetailsProperty); }
			set { SetValue(QueryTradeDetailsProperty, value); }
		}

		/// <summary>
		/// Guards RefreshCommand. The can-execute check returns !isRefresh, so the command stays
		/// disabled from sending a request until its callback finishes, or until the request call
		/// itself throws.
		/// </summary>
		private Boolean isRefresh;
		/// <summary>
		/// Transfer parameters loaded once on Loaded and searched by ProcessTranslateOrder for
		/// to-brokerage orders.
		/// </summary>
		private QRYBankTransferParaANS.BankTransferParas _bankTransferParas;
        /// <summary>
        /// A new ControlCommand is built on every get. It re-fetches the withdrawable amount for
        /// the current account, and does nothing when none is bound.
        /// </summary>
        public IControlCommand RefreshCommand
		{
            get
            {
                return new ControlCommand(
                        cc =>
                        {
                            try
                            {
                                if (this.AcctID == null)
                                {
                                    return;
                                }
                                this.PositionTransferAmt = null;
                                var accountFetchAmtReq = new QRYAccountFetchUsableAmtREQ()
                                {
                                    InternalAcctId = this.AcctID.InternalAcctId
                                };
                                isRefresh = true;
                                GlobalInfo.RequestCenter.ReqCenter.Request<QRYAccountFetchUsableAmtANS>(accountFetchAmtReq, accountFetchAmtANS =>
                                {
                                    CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                                    {
                                        try
                                        {
                                            // A null answer is treated as a timeout. Throwing
                                            // sends it to the catch below, which logs, shows an
                                            // error, and still clears isRefresh in the finally.
                                            if (accountFetchAmtANS == null)
                                            {
                                                throw new Exception("超时没有收到应答");
                                            }

                                            if (accountFetchAmtReq.InternalAcctId == accountFetchAmtANS.InternalAcctId)
                                            {
                                                this.PositionTransferAmt = accountFetchAmtANS.FetchUsableAmt;
                                            }
                                            else
                                            {
                                                this.PositionTransferAmt = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            LogHelper.LogErrMsg(ex, "刷新失败");
                                            MessageBox.Show("刷新失败", "错误", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                                        }
                                        finally
                                        {
                                            isRefresh = false;
                                        }
                                    }));
                                }, Cubic.Connection.Timeout.Short);
                            }
                            catch (Exception ex)
                            {
                                // Clears the flag if sending the request throws, since the
                                // callback that normally clears it will then never run.
                                isRefresh = false;
                            }
                        },
                        x => !isRefresh,
                        false);
            }
        }
		/// <summary>
		/// Handles pushed account messages. Only bank transfer execution reports
		/// (TRDBankTransExecutionANS.MSGCODE) are processed, on the dispatcher thread.
		/// </summary>
		private void AccountChangedRTSHandler(object sender, AccountRTSEventArgs e)
		{
			if (e == null || e.Message == null)
				return;

            if (e.Message.Code != TRDBankTransExecutionANS.MSGCODE)
                return;

            TRDBankTransExecutionANS ans = e.Message as TRDBankTransExecutionANS;

			if (ans == null)
				return;

			CommonDispatcher.Dispatcher.BeginInvoke(new Action(delegate()
			{
				TransferDetail detail;
				// The push is filed under its own account, the sender: the shown rows when that
				// account is the selected one, else only its cached rows.
				var acct = (AccountInfo)sender;
				IEnumerable<TransferDetail> rows = acct == AcctID ? TransferDetails : _allAccountsTransferDetail.ContainsKey(acct) ? _allAccountsTransferDetail[acct] : new List<TransferDetail>();
				/// 优先通过SerialNo找，但是如果由其它终端下单则判断不到，所以用ContractNo辅助查找
				if (ans.OrigSerialNo != 0)
				{
                    detail = rows.FirstOrDefault(x => x.OrigSerialNo == (long)ans.OrigSerialNo);
				}
				else
				{
                    detail = rows.FirstOrDefault(x => x.ContractNo == ans.ContractNo);
				}

				// A notification that matches none of its account's rows becomes a new row. It is
				// added to that account's cache, and to the visible list when the account is shown.
				if (detail == null)
				{
					detail = new TransferDetail()
					{
						BankName = ans.BankName,
						ContractNo = ans.ContractNo,
						CurrencyID = ans.CurrencyID,
						OrderAmt = (int)ans.SaveFetchFlag == (int)SaveFetchFlag.CheckBalance ? null : (double?)ans.orderAmt,
						TransStatus = ans.TransStatus,
						SaveFetchFlag = (Int16)ans.SaveFetchFlag,
						Sponsor = ans.Sponsor,
						OrigSerialNo = ans.OrigSerialNo,
                        OrderTime = DateTimeHelper.ToDateTime((long)ans.OrderTime),
                        Memo = ans.memo
					};
					// BankBalance is copied only when present, so a new row keeps its default when
					// the push carries none.
					if (ans.BankBalance != null)
					{
						detail.BankBalance = (Double)ans.BankBalance;
					}
					// The new row is added to the shown list only when the pushed account is the
					// one on screen; it always goes into that account's cache.
					if (acct == AcctID)
					{
						TransferDetails.Add(detail);
					}

					if (!_allAccountsTransferDetail.ContainsKey(acct))
					{
						_allAccountsTransferDetail[acct] = new List<TransferDetail>();
					}
					_allAccountsTransferDetail[acct].Add(detail);
				}
				else
				{
                    // A matched row is updated in place: status, contract number, bank balance and
                    // memo change, and other fields keep their values. The cache and the shown
                    // list hold the same row objects, so both see the change.
                    detail.TransStatus = (Int32)ans.TransStatus;
                    detail.ContractNo = ans.ContractNo;
					detail.BankBalance = ans.BankBalance;
                    detail.Memo = ans.memo;
				}
			}));
		}
	}
}
