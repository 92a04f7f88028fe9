/*
 * Tests the observable base types and the async lock. The nested Model has one synchronous rule on
 * Hostname and one asynchronous rule on Remark. Setting either property shows how rules run, how
 * errors are kept per property and when ErrorsChanged fires. DispatcherContext drops all posted
 * work, to show that an async rule's result is reached without posting back to the caller's
 * context. The AsyncLock tests check that a second LockAsync waits until the first handle is
 * disposed, and that a cancelled wait leaves the lock free.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.AMCIPConfig.Contracts.Common;
using Ixdalin.AMCIPConfig.Contracts.Common.Rules;
using Xunit;

namespace Ixdalin.AMCIPConfig.Contracts.Tests
{
    public class CommonTests
    {
        private sealed class Model: NotifyDataErrorInfo<Model>
        {
            private string _hostname = "door01";
            private string _remark;

            public Model()
            {
                this.Rules.Add(new DelegateRule<Model>(nameof(Hostname), "Hostname required",
                                                       model => !string.IsNullOrEmpty(model.Hostname)));
                // The rule returns Remark itself as its error: any string, even "", is reported,
                // and null means the property is valid.
                this.Rules.Add(new AsyncDelegateRule<Model>(nameof(Remark), async model =>
                {
                    // Task.Yield makes the rule finish asynchronously; when a non-default context
                    // is current, the continuation is queued to that context.
                    await Task.Yield();
                    return model.Remark;
                }));
            }

            public string Hostname
            {
                get { return this._hostname; }
                set { this.SetProperty(ref this._hostname, value); }
            }

            public string Remark
            {
                get { return this._remark; }
                set { this.SetProperty(ref this._remark, value); }
            }
        }

        // Like a UI dispatcher's thread while it validates: work posted to it waits and does not run.
        private sealed class DispatcherContext: SynchronizationContext
        {
            /// <summary>
            /// Because every callback is dropped, nothing queued to this context ever runs.
            /// </summary>
            public override void Post(SendOrPostCallback callback, object state)
            {
            }
        }

        private sealed class Bindable: BindableBase
        {
            private string _name;

            public string Name => this._name;

            /// <summary>
            /// The property name is passed explicitly since the caller is SetName, not the Name
            /// property; the event must carry "Name".
            /// </summary>
            public bool SetName(string value) => this.SetProperty(ref this._name, value, nameof(Name));
        }

        [Fact]
        public void SetPropertyNotifiesOnlyOnChange()
        {
            var bindable = new Bindable();
            var raised = new List<string>();
            bindable.PropertyChanged += (sender, args) => raised.Add(args.PropertyName);

            Assert.True(bindable.SetName("door01"));
            // Setting the same value again returns false and raises no event, so the list holds
            // one entry.
            Assert.False(bindable.SetName("door01"));

            Assert.Equal("door01", bindable.Name);
            Assert.Equal(new[] { nameof(Bindable.Name) }, raised);
        }

        [Fact]
        public void PropertyChangeRunsItsRulesAndReportsErrors()
        {
            var model = new Model();
            var changed = new List<string>();
            model.ErrorsChanged += (sender, args) => changed.Add(args.PropertyName);

            model.Hostname = "";
            Assert.True(model.HasErrors);
            Assert.Equal(new object[] { "Hostname required" }, model.GetErrors(nameof(Model.Hostname)).Cast<object>());
            Assert.Empty(model.GetErrors(nameof(Model.Remark)));

            model.Hostname = "door02";
            Assert.False(model.HasErrors);
            Assert.Empty(model.GetErrors(nameof(Model.Hostname)));
            // ErrorsChanged fired for Hostname twice: once when "" added the error and once when
            // "door02" cleared it.
            Assert.Equal(new[] { nameof(Model.Hostname), nameof(Model.Hostname) }, changed);
        }

        [Fact]
        public void AsyncRuleFailsOnAnyStringAndAllErrorsAreGathered()
        {
            // The object initializer sets Remark before the handler is attached, so that change is
            // missing from the list checked below.
            var model = new Model { Remark = "" };
            var changed = new List<string>();
            model.ErrorsChanged += (sender, args) => changed.Add(args.PropertyName);
            Assert.Equal(new object[] { "" }, model.GetErrors(nameof(Model.Remark)).Cast<object>());

            model.Hostname = null;
            // With no name, and with null, GetErrors gathers the errors of all properties: the
            // Remark error "" and the Hostname message, 2 in total.
            Assert.Equal(new object[] { "", "Hostname required" }, model.GetErrors().Cast<object>());
            Assert.Equal(2, model.GetErrors(null).Cast<object>().Count());

            model.Remark = null;
            Assert.Equal(new object[] { "Hostname required" }, model.GetErrors().Cast<object>());
            Assert.Equal(new[] { nameof(Model.Hostname), nameof(Model.Remark) }, changed);

            Model onDispatcher = null;
            var thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new DispatcherContext());
                // The setter is called while DispatcherContext is current; the check below holds
                // only if the "busy" error was stored without any work posted to that context.
                onDispatcher = new Model { Remark = "busy" };
            }) { IsBackground = true };
            thread.Start();
            // Join with a timeout turns a hang into a failed assertion, and IsBackground keeps a
            // stuck thread from holding the process open.
            Assert.True(thread.Join(TimeSpan.FromSeconds(5)));
            Assert.Equal(new object[] { "busy" }, onDispatcher.GetErrors(nameof(Model.Remark)).Cast<object>());
        }

        [Fact]
        public void RulesRejectMissingArguments()
        {
            Assert.Throws<ArgumentNullException>(() => new DelegateRule<Model>("", "error", model => true));
            Assert.Throws<ArgumentNullException>(() => new DelegateRule<Model>("Hostname", "error", null));
            Assert.Throws<ArgumentNullException>(() => new DelegateRule<Model>("Hostname", null, model => true));
            Assert.Throws<ArgumentNullException>(() => new AsyncDelegateRule<Model>(null, model => Task.FromResult("")));
            Assert.Throws<ArgumentNullException>(() => new AsyncDelegateRule<Model>("Remark", null));
            Assert.Throws<ArgumentNullException>(() => new RuleCollection<Model>().Add(null));
        }

        [Fact]
        public async Task LockIsExclusiveUntilDisposed()
        {
            using(var asyncLock = new AsyncLock())
            {
                var first = await asyncLock.LockAsync();
                Assert.True(asyncLock.IsLocked);

                var second = asyncLock.LockAsync();
                // The second call stays pending while the first handle is held.
                Assert.False(second.IsCompleted);

                // Disposing the first handle hands the lock to the waiter; WaitAsync bounds that
                // wait at five seconds, so a lost hand-off fails instead of hanging.
                first.Dispose();
                (await second.WaitAsync(TimeSpan.FromSeconds(5))).Dispose();
                Assert.False(asyncLock.IsLocked);
            }
        }

        [Fact]
        public async Task CancelledWaitThrowsAndTakesNoSlot()
        {
            using(var asyncLock = new AsyncLock())
            using(var cancellation = new CancellationTokenSource())
            {
                var held = await asyncLock.LockAsync();
                var waiting = asyncLock.LockAsync(cancellation.Token);

                cancellation.Cancel();
                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => waiting.WaitAsync(TimeSpan.FromSeconds(5)));

                held.Dispose();
                // The lock is free once the held handle is disposed, so the cancelled wait never
                // took it.
                Assert.False(asyncLock.IsLocked);
            }
        }
    }
}
