/*
 * Builds an account-management panel that lists login accounts in a two-column grid, showing
 * server text and account text, and lets the user add, edit, mark as default, sign out and delete
 * accounts. The accounts list and the grid rows are kept in step by position, because the selected
 * row index is used directly as a list index. Accounts added during the session are also tracked
 * in addedAccounts, and defaultAccount holds the current pick. OnClosing writes the list and the
 * default through yUsD.YUs7 when the dialog result is OK; otherwise it hands each added account to
 * yUsD.YUs7.SUs8. InitializeLayout must run before LoadAccounts, which writes rows into
 * accountGrid.
 */
using Quaratia.Core;
using Quaratia.Core.Login;
using Quaratia.Platform;
using AXUG;
using System;
using System.Collections.Generic;

namespace wgKQ
{
    public class pgKo : CNUY.lNUB
    {
        /// <summary>
        /// Creates a main grid of three rows and one column, filled in the order passed to WOFX:
        /// the title label, the button strip and the account grid. The button strip has five
        /// columns: the add combo, edit, make default, sign out and the delete holder. In both grid
        /// definitions the last size entry is PUWI and the earlier ones are VUWy.
        /// </summary>
        private void InitializeLayout()
        {
            WUWq.GridDefinition mainPanel = new WUWq.GridDefinition();
            mainPanel.bUWD(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI
            });
            mainPanel.iUWR(new iU02.GridSize[]
            {
                iU02.GridSize.PUWI
            });
            mainPanel.EUW5(5.0);

            nUd5.yUdP titleLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(113396));
            titleLabel.Font = gUig.yUir.Current.GUY1();
            titleLabel.KO99(new BAW8.BoundingBox(0.0, 0.0, 0.0, 10.0));

            WUWq.GridDefinition buttonPanel = new WUWq.GridDefinition();
            buttonPanel.PUWJ(10.0);
            buttonPanel.bUWD(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy
            });
            buttonPanel.iUWR(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI
            });

            // The select list has two entries, and OnLoginTypeSelected maps index 0 to Cloud and
            // any other index to OnPremise, so the order of these strings must match that mapping.
            IQw.PQE addButton = new IQw.PQE(pU1q.HU1M.add, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738)), new string[]
            {
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(113464)),
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(113504))
            }, 44.0);
            this.loginTypeList = addButton.SelectList;
            this.loginTypeList.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(113544));
            this.loginTypeList.nON7(new EventHandler<B148.r144>(this.OnLoginTypeSelected));

            iOII.mOIV editButton = new iOII.mOIV(pU1q.HU1M.edit_state, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(83036)), 5.0);
            editButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(113570));
            this.editButton = editButton;
            this.editButton.GOLJ(new EventHandler<b14t.c14w>(this.OnEditClicked));

            iOII.mOIV makeDefaultButton = new iOII.mOIV(pU1q.HU1M.make_default, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(113598)), 5.0);
            makeDefaultButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(113626));
            this.makeDefaultButton = makeDefaultButton;
            this.makeDefaultButton.GOLJ(new EventHandler<b14t.c14w>(this.OnMakeDefaultClicked));

            iOII.mOIV signOutButton = new iOII.mOIV(pU1q.HU1M.exit, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(113718)), 5.0);
            signOutButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(113738));
            this.signOutButton = signOutButton;
            this.signOutButton.GOLJ(new EventHandler<b14t.c14w>(this.OnSignOutClicked));

            iOII.mOIV deleteButton = new iOII.mOIV(pU1q.HU1M.@delete, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(112114)), 5.0);
            deleteButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(112114));
            this.deleteButton = deleteButton;

            // The delete button sits inside a holder whose HorizontalAlignment is Far, which
            // aligns it to the far side of its cell.
            vUEa.oUEl deleteHolder = new vUEa.oUEl(LayoutAlignment.Fill, LayoutAlignment.Fill, default(BAW8.BoundingBox));
            deleteHolder.HorizontalAlignment = LayoutAlignment.Far;
            deleteHolder.Content = this.deleteButton;
            this.deleteButton.GOLJ(new EventHandler<b14t.c14w>(this.OnDeleteClicked));

            buttonPanel.WOFX(new XOFN.YOFg[]
            {
                addButton,
                this.editButton,
                this.makeDefaultButton,
                this.signOutButton,
                deleteHolder
            });

            // Column 0 holds the server text and column 1 the account text, in the same order
            // AddGridRow passes the values. Their widths are set to 200 and 300 just below.
            VUXB.cUXi grid = new VUXB.cUXi();
            grid.Header = new string[]
            {
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(113786)),
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30032))
            };
            grid.mUSy(false);
            grid.xUSH(false);
            grid.tUSb(false);
            this.accountGrid = grid;
            this.accountGrid.VUXw(0, 200.0);
            this.accountGrid.VUXw(1, 300.0);
            // Selection, can-edit and can-delete events drive the button states, and row
            // activation opens the same edit path as the edit button.
            this.accountGrid.YUKF(new EventHandler(this.OnSelectionChanged));
            this.accountGrid.uUKY(new EventHandler(this.OnCanEditChanged));
            this.accountGrid.KUKb(new EventHandler(this.OnCanDeleteChanged));
            this.accountGrid.vUKH(new EventHandler<P14K.o14S<XOFN.YOFg>>(this.OnRowActivated));

            mainPanel.WOFX(new XOFN.YOFg[]
            {
                titleLabel,
                buttonPanel,
                this.accountGrid
            });
            this.Content = mainPanel;
        }

        /// <summary>
        /// Appends the accounts from yUsD.YUs7.bUHt() to the list, adds one row per account in list
        /// order, then selects row 0. Unlike RefreshGrid, it does not call eUZK before adding rows.
        /// </summary>
        private void LoadAccounts()
        {
            this.accounts.AddRange(yUsD.YUs7.bUHt());
            this.accounts.ForEach(new Action<Accounts.LoginAccount>(this.AddRow));
            this.accountGrid.WUuI(0);
        }

        /// <summary>
        /// Re-adds one row per account between the eUZK and BUZ7 calls, so row i shows accounts[i],
        /// then selects selectedIndex. A rebuild is needed whenever defaultAccount or credentials
        /// change, because a row's account text depends on both.
        /// </summary>
        private void RefreshGrid(int selectedIndex = 0)
        {
            this.accountGrid.eUZK();
            this.accounts.ForEach(new Action<Accounts.LoginAccount>(this.AddRow));
            this.accountGrid.WUuI(selectedIndex);
            this.accountGrid.BUZ7();
        }

        /// <summary>
        /// Adds the account to both the list and the grid so their indexes stay aligned. It also
        /// records the account in addedAccounts so OnClosing can pass it to SUs8 if the dialog is
        /// not confirmed.
        /// </summary>
        private void AddAccount(Accounts.LoginAccount account)
        {
            this.accounts.Add(account);
            this.AddRow(account);
            this.addedAccounts.Add(account);
        }

        private void AddRow(Accounts.LoginAccount account)
        {
            this.AddGridRow(this.GetServerText(account), this.GetAccountText(account));
        }

        private void AddGridRow(string server, string account)
        {
            this.accountGrid.CUXJ(new string[]
            {
                server,
                account
            });
        }

        /// <summary>
        /// The key is read before removal, because afterwards SelectedAccount would point at
        /// another entry. A new default is chosen only when that key equals yUsD.YUs7.mUHo(). It
        /// picks accounts[1] if the first account has no Email and more than one account remains;
        /// otherwise it picks accounts[0]. Example: with three accounts left and an empty Email on
        /// the first, the default becomes accounts[1] and row 1 is selected.
        /// </summary>
        private void RemoveAccount(int index)
        {
            Guid removedId = this.SelectedAccount().Key;
            this.addedAccounts.Remove(this.SelectedAccount());
            this.accounts.RemoveAt(index);
            this.accountGrid.EUX5(index);
            if (removedId != yUsD.YUs7.mUHo())
            {
                return;
            }
            if (EVXj.StringExtensions.IsNullOrEmpty(this.accounts[0].Email) && eVaz.mVap.Count<Accounts.LoginAccount>(this.accounts) > 1)
            {
                this.defaultAccount = this.accounts[1];
                this.RefreshGrid(1);
            }
            else
            {
                this.defaultAccount = this.accounts[0];
                this.RefreshGrid(0);
            }
        }

        /// <summary>
        /// Edits a copy, so the stored account stays unchanged unless the change is accepted. When
        /// it is accepted, Replace swaps the copy into the list in place of the selected account.
        /// </summary>
        private void EditSelectedAccount()
        {
            Accounts.LoginAccount copy = this.SelectedAccount().Copy();
            // An edit counts as a change when the dialog returns OK. It also counts when the copy
            // reports GetLoginType() == 0 and HasCredentials() is true, even though the dialog was not confirmed.
            bool changed = WcVB.ncVi.PcV3(copy, false, false, false) == AxDialogResult.OK
                || (copy.GetLoginType() == 0 && copy.HasCredentials());
            if (changed)
            {
                // The index is read before the rebuild so that RefreshGrid can reselect the same
                // row afterwards.
                int selectedIndex = this.accountGrid.HUuV();
                eVaz.mVap.Replace<Accounts.LoginAccount>(this.accounts, this.SelectedAccount(), copy);
                this.RefreshGrid(selectedIndex);
            }
        }

        /// <summary>
        /// Accounts without an Email show blank text. Otherwise the default suffix is added when
        /// the Key matches defaultAccount. While defaultAccount is null, the Key is compared with
        /// the Guid from yUsD.YUs7.mUHo() instead.
        /// </summary>
        private string GetAccountText(Accounts.LoginAccount account)
        {
            if (EVXj.StringExtensions.IsNullOrEmpty(account.Email))
            {
                return "";
            }
            string text = account.GetDisplayName();
            Accounts.LoginAccount current = this.defaultAccount;
            Guid defaultId = (current != null) ? current.Key : yUsD.YUs7.mUHo();
            if (account.Key == defaultId)
            {
                text += lLQ0.ELQe.ULf1(113802);
            }
            // The suffix text is appended for accounts where HasCredentials() is false.
            if (!account.HasCredentials())
            {
                text = text + lLQ0.ELQe.ULf1(21116) + AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(113826)) + lLQ0.ELQe.ULf1(21124);
            }
            return text;
        }

        /// <summary>
        /// Accounts for which IsQuaratiaLogin() is true show a fixed looked-up label in the server
        /// column; all others show their Host.
        /// </summary>
        private string GetServerText(Accounts.LoginAccount account)
        {
            if (account.IsQuaratiaLogin())
            {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(113850));
            }
            return account.Host;
        }

        private void OnRowActivated(object sender, P14K.o14S<XOFN.YOFg> e)
        {
            this.EditSelectedAccount();
        }

        /// <summary>
        /// The enabled state is taken from the grid's rUuR result rather than computed here; the
        /// edit button likewise follows AUuJ.
        /// </summary>
        private void OnCanDeleteChanged(object sender, EventArgs e)
        {
            this.deleteButton.nO94(this.accountGrid.rUuR());
        }

        private void OnCanEditChanged(object sender, EventArgs e)
        {
            this.editButton.nO94(this.accountGrid.AUuJ());
        }

        /// <summary>
        /// cUu6 receives true only when a row after the first is selected. Make default is enabled
        /// for any row other than 0, and for row 0 only when that account has an Email.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            this.accountGrid.cUu6(this.accountGrid.HUuV() > 0);
            this.makeDefaultButton.nO94(this.accountGrid.HUuV() != 0 || !EVXj.StringExtensions.IsNullOrEmpty(this.SelectedAccount().Email));
        }

        /// <summary>
        /// Both checks run before RemoveAccount, while SelectedAccount still refers to the row
        /// being deleted, and RemoveAccount may pick a default again. The selection is then clamped
        /// to the new last index. Example: deleting index 3 out of four accounts leaves three, and
        /// Math.Min(3, 2) selects row 2.
        /// </summary>
        private void OnDeleteClicked(object sender, b14t.c14w e)
        {
            int index = this.accountGrid.HUuV();
            Guid selectedId = this.SelectedAccount().Key;
            Accounts.LoginAccount current = this.defaultAccount;
            if (current != null && selectedId == current.Key)
            {
                this.defaultAccount = null;
            }
            if (this.SelectedAccount().Key == yUsD.YUs7.mUHo())
            {
                this.defaultAccount = this.accounts[0];
            }
            this.RemoveAccount(index);
            this.RefreshGrid(Math.Min(index, this.accounts.Count - 1));
        }

        /// <summary>
        /// Relies on grid rows and list entries sharing the same order.
        /// </summary>
        private Accounts.LoginAccount SelectedAccount()
        {
            return this.accounts[this.accountGrid.HUuV()];
        }

        /// <summary>
        /// Returns the chosen default, which is null if none was picked or if the picked account
        /// was deleted.
        /// </summary>
        public Accounts.LoginAccount XgKD()
        {
            return this.defaultAccount;
        }

        /// <summary>
        /// The rebuild moves the default suffix to the newly picked row.
        /// </summary>
        private void OnMakeDefaultClicked(object sender, b14t.c14w e)
        {
            this.defaultAccount = this.SelectedAccount();
            this.RefreshGrid(this.accountGrid.HUuV());
        }

        /// <summary>
        /// The bounds check skips the action when no valid row is selected. ClearCredentials
        /// changes the account in place, and the rebuild refreshes its row text.
        /// </summary>
        private void OnSignOutClicked(object sender, b14t.c14w e)
        {
            int index = this.accountGrid.HUuV();
            if (index >= 0 && index < this.accounts.Count)
            {
                this.accounts[index].ClearCredentials();
                this.RefreshGrid(index);
            }
        }

        private void OnEditClicked(object sender, b14t.c14w e)
        {
            this.EditSelectedAccount();
        }

        /// <summary>
        /// Creates an account with an id from yUsD.YUs7.gUsJ() and a fresh Guid key. SOF2 is called
        /// on the list before the dialog opens. The account is kept if the dialog returns OK or if
        /// HU9O(id) returns non-null afterwards; it is then appended and the last row is selected.
        /// </summary>
        private void OnLoginTypeSelected(object sender, B148.r144 e)
        {
            int id = yUsD.YUs7.gUsJ();
            LoginType loginType = (this.loginTypeList.cOrm() == 0) ? LoginType.Cloud : LoginType.OnPremise;
            Accounts.LoginAccount account = new Accounts.LoginAccount(id, loginType, Guid.NewGuid());
            this.loginTypeList.SOF2();
            if (WcVB.ncVi.PcV3(account, false, false, false) == AxDialogResult.OK || yUsD.YUs7.HU9O(id) != null)
            {
                this.AddAccount(account);
                this.RefreshGrid(eVaz.mVap.Count<Accounts.LoginAccount>(this.accounts) - 1);
                // When the new account makes exactly two and aUHv() has an empty Email, the new
                // account becomes the default and row 1 is selected. The combo text is reset
                // whether or not an account was added.
                if (this.accounts.Count == 2 && EVXj.StringExtensions.IsNullOrEmpty(yUsD.YUs7.aUHv().Email))
                {
                    this.defaultAccount = account;
                    this.RefreshGrid(1);
                }
            }
            this.loginTypeList.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738));
        }

        /// <summary>
        /// When the dialog result is not OK, only SUs8 is called, once for each session-added
        /// account. On OK, the default is written first with yUHn if one is set, then the whole
        /// list with gUs4, and then MATS(true, false) is called.
        /// </summary>
        private void OnClosing(object sender, O155.J15P e)
        {
            if (this.TNUd().GetDialogResult() != AxDialogResult.OK)
            {
                foreach (Accounts.LoginAccount account in this.addedAccounts)
                {
                    yUsD.YUs7.SUs8(account);
                }
                return;
            }
            if (this.defaultAccount != null)
            {
                yUsD.YUs7.yUHn(this.defaultAccount);
            }
            yUsD.YUs7.gUs4(this.accounts);
            AATQ.QATo.MATS(true, false);
        }

        private Quaratia.Components.ComboBox loginTypeList;

        private oOIL.zOIq editButton;

        private oOIL.zOIq makeDefaultButton;

        private oOIL.zOIq signOutButton;

        private oOIL.zOIq deleteButton;

        private VUXB.cUXi accountGrid;

        /// <summary>
        /// Index i matches grid row i, and every add, remove and replace changes both together.
        /// </summary>
        private readonly List<Accounts.LoginAccount> accounts;

        /// <summary>
        /// Entries are removed again on delete, so only added accounts that are still present reach
        /// OnClosing.
        /// </summary>
        private List<Accounts.LoginAccount> addedAccounts;

        private Accounts.LoginAccount defaultAccount;
    }
}
