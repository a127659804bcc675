/*
 * A three-step dialog that packages the given file, uploads it and lets the user save a local
 * copy, moving through the Create, Save and Finished states. In Create, the main button runs
 * StartPackaging, which hands a provider to FGRi and OGR7. bFIV then resolves a folder token, gets
 * a URL from TryCreateShortcut and uploads the file into a temp folder, recording success in
 * _uploadSucceeded. zFEG uses that flag to move to Save or back to Create. In Save, SaveFile
 * copies the exported file to a chosen path. On closing, CleanUp removes the export and the temp
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using Quaratia.International;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.WindowlessControls;
using hP2;

namespace FPO;

public class vP7 : Bsb.RsV
{
    private readonly gD8.eDa _file;

    private readonly oP5.sPF _optionsPage;
    private readonly Csy.sPz _savePage;
    private readonly cPC _resultPage;

    private readonly ShortcutFileType _shortcutFileType;
    /// <summary>
    /// Set only after a successful copy in SaveFile, and stays null until then; UGus returns it.
    /// </summary>
    private string _savedPath;
    /// <summary>
    /// Backing field for State; assign through State so that the buttons, title and page change
    /// with it.
    /// </summary>
    private CreateDialogState _state;
    private bool _uploadSucceeded;
    /// <summary>
    /// Created once in the constructor and deleted with its contents in CleanUp.
    /// </summary>
    private readonly string _tempFolder;
    /// <summary>
    /// Path returned by the upload; SaveFile copies from it and CleanUp deletes it.
    /// </summary>
    private string _exportedFile;

    public vP7(gD8.eDa a, doC.coO b) : base(b)
    {
        _tempFolder = B7o.O78.wq5Q(null);
        
        // The debug variant is chosen when znOW() is true; this also changes Extension.
        _shortcutFileType = a.agK7().znOW() ? ShortcutFileType.FeishuDocDebug : ShortcutFileType.FeishuDoc;
        _file = a;
        
        D7NI().Title = Bsb.RsV.hGRd;
        
        // Sets up the Create view directly instead of through the setter; _state already holds
        // Create because it is the enum's first value, 0.
        uGRE(TeamButtonState.Create);
        qGRu(Bsb.RsV.hGRd);

        _optionsPage = new oP5.sPF();
        _optionsPage.kGuq(OnOptionsChanged);
        _savePage = new Csy.sPz(true);
        _resultPage = new cPC();
        oGRn(_optionsPage);
        kGRS(true);
        D7NI().N7CG(OnDialogClosing);
    }

    string Extension => Aj8.tja.bYVr(_shortcutFileType);

    private void OnOptionsChanged(object? a, EventArgs b)
    {
        // The sender is cast to Qw3.kwG, so any other sender type throws InvalidCastException.
        CGlb(true, (Qw3.kwG)a);
    }

    public string UGus() => _savedPath;

    private void SetSavedPath(string a)
    {
        _savedPath = a;
    }

    private enum CreateDialogState
    {
        Create,
        Save,
        Finished
    }

    private CreateDialogState State
    {
        get => _state;
        set
        {
            _state = value;
            switch (_state)
            {
                case CreateDialogState.Create:
                    uGRE(TeamButtonState.Create);
                    qGRu(Bsb.RsV.hGRd);
                    kGRS(true);
                    oGRn(_optionsPage);
                    break;
                case CreateDialogState.Save:
                    uGRE(TeamButtonState.Save);
                    qGRu(Bsb.RsV.jGRk);
                    kGRS(false);
                    oGRn(_savePage);
                    break;
                case CreateDialogState.Finished:
                    uGRE(TeamButtonState.Finished);
                    qGRu(Bsb.RsV.hGRA);
                    kGRS(false);
                    // The result page gets the KG1X() value and the host of iGRg() before it is
                    // shown.
                    _resultPage.GGuD(_optionsPage.KG1X());
                    _resultPage.GGuN(iGRg().Host);
                    oGRn(_resultPage);
                    break;
            }
        }
    }

    protected override double bFE4()
    {
        return 25;
    }

    protected override string dFE2()
    {
        return DfF.nf1.i2JE("Create Feishu Prototype");
    }

    protected override void sFEt(object sender, P57.H55 e)
    {
        switch (State)
        {
            case CreateDialogState.Create:
                StartPackaging();
                break;
            case CreateDialogState.Save:
                // Stays in Save when XGRG returns null or the copy fails, so the user can try
                // again.
                State = SaveFile() ? CreateDialogState.Finished : CreateDialogState.Save;
                break;
            case CreateDialogState.Finished:
                D7NI().Ok();
                break;
        }
    }

    private void ShowError(Exception ex)
    {
        RGRO(ex.Message, true, ex);
    }

    private void TeamMessage(string message)
    {
        HD0.vDQ success = new(DfF.nf1.i2JE(message));
        UGR9.MF3x().Team.Vqq4(success);
    }

    private void StartPackaging()
    {
        qGRu(Bsb.RsV.fGRx);
        if (!Gei.deX.yYB(iGRg()))
        {
            // Re-running the setter restores the Create title that fGRx replaced above.
            State = CreateDialogState.Create;
            return;
        }

        jgh.Pgk provider = new();
        provider.bjVR(igU.RgJ.CheckProviderMode.LeaveToUser);
        provider.File = _file;
        // Passes twice the number of qnOK() items plus four, so 3 items give 10.
        provider.rjV1(_file.agK7().qnOK().Count() * 2 + 4);
        FGRi(provider);
        OGR7();
    }

    protected override void bFIV()
    {
        // Each later step runs only while this flag stays true, so the first failure skips the
        // remaining steps.
        bool featureEnabled = true;
        string shareToken;
        string? darUrl = "";

        // sq5H after the try still runs when an exception is caught, because the catch does not
        // rethrow.
        B7o.O78.eq5M();
        try
        {
            if (_optionsPage.zGu2())
            {
                TeamMessage("Get home dir url.");
                featureEnabled = TryGetHomeFolder(out shareToken);
            }
            else
            {
                // When zGu2() is false, the token comes straight from the options page and no
                // home-folder lookup is made.
                shareToken = _optionsPage.HG1N();
            }

            if (featureEnabled)
            {
                TeamMessage("Check Feishu auth token.");
                featureEnabled = TryCreateShortcut(shareToken, out darUrl);
            }

            if (featureEnabled)
            {
                TeamMessage("Upload the file to the OSS cluster.");
                featureEnabled = UploadFile(darUrl);
            }

            _uploadSucceeded = featureEnabled;

            if (_uploadSucceeded)
            {
                // The URL reaches the result page only after all three steps have succeeded.
                _resultPage.SGuX(darUrl);
            }
        }
        catch (Exception ex)
        {
            ShowError(ex);
            _uploadSucceeded = false;
        }
        B7o.O78.sq5H();
    }

    protected override void zFEG()
    {
        // A failed upload goes back to Create, which restores the options page for a retry.
        State = _uploadSucceeded ? CreateDialogState.Save : CreateDialogState.Create;
    }

    private bool TryGetHomeFolder(out string homeDirToken)
    {
        string message;
        RpResponseObject<FilesystemFolderInfo> @object = Aj8.tja.WYHt(iGRg(), _optionsPage.LG18());
        if (@object.success)
        {
            homeDirToken = @object.Payload.rootFolderId.ToString();
            return true;
        }

        // A missing permission gets a fixed localized message; any other error shows the
        // response's own LocalMessage.
        if (@object.ErrorType == ValderoErrorType.NoPermissionToAccess)
        {
            message = DfF.nf1.i2JE("No permission to upload artifacts.");
        }
        else
        {
            message = @object.LocalMessage;
        }

        homeDirToken = null;
        RGRO(message, true, null);
        return false;
    }

    private bool TryCreateShortcut(string a, out string? b)
    {
        b = null;
        RpResponseObject<string> shortcutExistsResponse = Aj8.tja.mYHC(iGRg(), _optionsPage.KG1X(), a, _shortcutFileType, null);
        // If D2qK rejects the payload, the response message is shown and b stays null.
        if (hUM.aUs.D2qK(shortcutExistsResponse.Payload))
        {
            RGRO(shortcutExistsResponse.LocalMessage, true, null);
            return false;
        }

        b = shortcutExistsResponse.Payload;
        return true;
    }

    private bool UploadFile(string? a)
    {
        _exportedFile = _file.Team.rqqH(_optionsPage.KG1X(), _optionsPage.mGur(), _tempFolder, _shortcutFileType, iGRg(), a);
        // Upload success depends only on whether D2qK rejects the returned path.
        return !hUM.aUs.D2qK(_exportedFile);
    }

    private bool CopyExportedFile(string a)
    {
        bool result;
        try
        {
            // Overwrite is true, so an existing file at the chosen path is replaced.
            File.Copy(_exportedFile, a, true);
            result = true;
        }
        catch (Exception ex)
        {
            RGRO(ex.Message, true, ex);
            result = false;
        }

        return result;
    }

    private bool SaveFile()
    {
        string text = XGRG(_optionsPage.KG1X(), _shortcutFileType);
        if (text == null)
        {
            return false;
        }

        // Records whether the target existed before the copy, so a failure deletes only a file
        // this call created.
        bool flag = File.Exists(text);
        uGRE(TeamButtonState.Operation);

        // PGRJ(false) before the copy is undone by PGRJ(true) after it, whether or not the copy
        // succeeds.
        PGRJ(false);
        IGlN();
        qGRu(DfF.nf1.i2JE("Waiting to save files"));

        bool featureResult = CopyExportedFile(text);
        
        jGl0();
        PGRJ(true);
        if (featureResult)
        {
            SetSavedPath(text);
            return featureResult;
        }
        
        if (flag)
        {
            return featureResult;
        }

        // Removes the file left at a new target path by a failed copy.
        File.Delete(text);

        return featureResult;
    }

    private void OnDialogClosing(object a, f5i.F5X b)
    {
        // Clean-up runs only when DGRy() returns true.
        if (DGRy())
        {
            CleanUp();
        }
    }

    private void CleanUp()
    {
        // Any exception is swallowed, so a failed delete does not interrupt closing.
        try
        {
            if (!hUM.aUs.D2qK(_exportedFile) && File.Exists(_exportedFile))
            {
                File.Delete(_exportedFile);
            }

            Gfg.FileHelper.DeleteDirectory(_tempFolder);
        }
        catch (Exception)
        {
        }
    }

    protected override void OFEq()
    {
        // Calls XG1D on the options page before the base logic runs; the null check skips this
        // when no page exists.
        _optionsPage?.XG1D();
        base.OFEq();
    }
}
