/*
 * Declares host-level service contracts. They cover background service lifecycle, publish and
 * theme providers, element and page lookup, annotations, the user session, and a key-value
 * settings store. They also cover the client host and the application that manage open document
 * clients. IClientHost and IMdiClientForm refer to each other through Client and Host.
 * IApplication exposes the open clients and works on files by name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Quaratia.Constants;
using Quaratia.Platform.Client;
using Quaratia.Platform.Controls;
using Quaratia.Platform.WindowlessControls;

namespace Quaratia.Platform
{
    public interface IBackgroundService
    {
        /// <summary>
        /// Start, Restart and Stop each return a Task, so callers can await each transition before
        /// the next one.
        /// </summary>
        Task Start();

        Task Restart();

        Task Stop();

        void Dispose();
    }

    public interface IPublishNoteProvider
    {
        string PublishNote { get; }
    }

    public interface IPublishTypeProvider
    {
        PublishType PublishType { get; }
    }

    public interface IElementLookup
    {
        ElementReference FindElement(Guid id);
    }

    public interface IPageFactory
    {
        Page CreatePage(PageDefinition definition, ProjectInfo project);

        Capabilities GetCapabilities(string name);
    }

    public interface IAnnotationHost
    {
        bool CanAnnotate { get; }

        bool CanEdit { get; }

        AnnotationSet GetAnnotations();

        ProjectInfo Project { get; }
    }

    internal interface IUserSession
    {
        Guid UserId { get; }

        UserAccount Account { get; }
    }

    public interface ISettingsStore : IHostService
    {
        /// <summary>
        /// Values are typed as object, so readers must cast what they get back. One Add overload
        /// takes a value with no key.
        /// </summary>
        object this[string key] { get; set; }

        object GetValue(string key);

        bool Contains(string key);

        void Add(object value);

        void Add(string key, object value);

        IEnumerable<string> GetKeys();
    }

    public interface IThemeProvider
    {
        ProjectTheme Theme { get; }
    }

    public interface IRefreshable
    {
        void Refresh();
    }

    public interface ICapabilityProperties
    {
        Capabilities Capabilities { get; }

        PropertyCapability this[PName name] { get; }
    }

    public interface IClientHost : IHostService, IDialogOwner, IDisposable
    {
        object GetControlFromActiveHost(ControlFilter<object> filter);

        IMdiClientForm Client { get; set; }

        IMenuDecorator MenuDecorator { get; }

        bool IsClosed { get; set; }
    }

    public interface IApplication
    {
        RecentFilesList RecentFiles { get; }

        PrintService Print { get; }

        IEnumerable<IMdiClientForm> Clients { get; }

        bool CloseAllClients();

        bool OpenFile(string fileName, string arguments);

        bool IsFileOpen(string fileName);

        bool ActivateFile(string fileName);

        /// <summary>
        /// Takes its arguments as params strings and yields an int once the returned task
        /// completes.
        /// </summary>
        Task<int> RunAsync(params string[] args);
    }
}
