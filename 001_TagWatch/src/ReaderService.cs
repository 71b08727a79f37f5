/*
 * Connects to an ISO 15693 reader found by USB discovery and runs a background inventory loop. The
 * loop reports tags appearing, returning, going inactive and expiring, and decodes each tag on
 * arrival. Callers queue AFI writes, payload writes and full reads per tag IDD, and the loop
 * applies them the next time that tag is inventoried. Inventory runs only while the reader's
 * serial passes the licence check, but presence aging runs every cycle. Every event is raised on
 * the WPF dispatcher thread.
 */
namespace TagWatch;

public class ReaderService : NORTAVIO.IUsbListener, System.IDisposable
{
    private readonly TagDecoder _decoder = new();
    /// <summary>
    /// Pending requests are keyed by IDD hex string and can be added from any thread. A later
    /// request for the same tag replaces an earlier one, and each request is removed when the tag
    /// is next seen.
    /// </summary>
    private readonly System.Collections.Concurrent.ConcurrentDictionary<string, byte> _pendingAfiWrites = new();
    private readonly System.Collections.Concurrent.ConcurrentDictionary<string, TagDataModel> _pendingPayloadWrites = new();
    private readonly System.Collections.Concurrent.ConcurrentDictionary<string, byte> _pendingFullReads = new();
    /// <summary>
    /// A tag stays in _lastSeen from its first sighting until it expires, and in _activeTags only
    /// while it keeps answering. Being in the first but not the second marks a tag as returned.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, System.DateTime> _lastSeen = new();
    private readonly System.Collections.Generic.Dictionary<string, ulong> _lastSeenCycle = new();
    private readonly System.Collections.Generic.HashSet<string> _activeTags = new();

    public static readonly System.TimeSpan InactiveTimeout = System.TimeSpan.FromSeconds(1);
    /// <summary>
    /// A tag goes inactive once five inventory cycles pass without it. Example: a tag last seen in
    /// cycle 10 is reported inactive when the count reaches 15.
    /// </summary>
    private const ulong InactiveMissedCycles = 5;

    private NORTAVIO.ReaderModule? _reader;
    private System.Threading.CancellationTokenSource? _inventoryCts;
    private System.Threading.Tasks.Task? _inventoryTask;
    private static readonly System.TimeSpan InventoryInterval = System.TimeSpan.FromMilliseconds(200);
    private ulong _cycleCount = 0;
    /// <summary>
    /// Only tags that are already inactive expire against this cutoff. With None they go one second
    /// after last seen, with SameDay at local midnight, and otherwise after an hour.
    /// </summary>
    private static System.DateTime GetExpiryCutoff() => AppSettings.Current.HistoryMode switch
    {
        HistoryMode.None => System.DateTime.UtcNow - InactiveTimeout,
        HistoryMode.SameDay => System.DateTime.Today.ToUniversalTime(),
        _ => System.DateTime.UtcNow - System.TimeSpan.FromHours(1)
    };

    /// <summary>
    /// Draining right after discovery starts picks up readers that were queued before any USB event
    /// fires.
    /// </summary>
    public void Start()
    {
        NORTAVIO.UsbManager.startDiscover(this);
        DrainQueue();
    }

    public void onUsbEvent()
    {
        DrainQueue();
    }

    private void DrainQueue()
    {
        while (NORTAVIO.UsbManager.readerCount() > 0)
        {
            var info = NORTAVIO.UsbManager.popDiscover();
            if (info.isNewReader())
                Connect(info.connector(), info.deviceIdToHexString());
            else if (info.isReaderGone())
                OnDisconnected();
        }
    }
    /// <summary>
    /// Volatile because it can be set from another thread while the inventory thread reads it when
    /// choosing an AFI for new tags.
    /// </summary>
    private volatile SecurityMode _securityMode;
    public SecurityMode SecurityMode
    {
        get => _securityMode;
        set => _securityMode = value;
    }
    public void RequestAfiWrite(string idd, byte newAfi) => _pendingAfiWrites[idd] = newAfi;
    public void RequestPayloadWrite(string idd, TagDataModel model) => _pendingPayloadWrites[idd] = model;
    public void RequestFullRead(string idd) => _pendingFullReads[idd] = 1;
    public string DeviceSerial { get; private set; } = "";
    public System.Action<ConnectionStatus, string>? OnStatusChanged;
    public System.Action<string>? OnTagAppeared;
    public System.Action<string>? OnTagReactivated;
    public System.Action<string>? OnTagInactive;
    public System.Action<string>? OnTagExpired;
    public System.Action<TagDecodeResult>? OnTagDecoded;
    public System.Action<string, byte>? OnAfiUpdated;
    public ConnectionStatus Status { get; private set; }

    private string _readerName = "";

    private volatile bool _licensed;

    private void Connect(NORTAVIO.Connector connector, string deviceSerial)
    {
        StopInventoryLoop();
        _reader?.Dispose();
        _reader = new NORTAVIO.ReaderModule(NORTAVIO.RequestMode.Iso15693Mode);
        _reader.connect(connector);

        if (_reader.lastError() == NORTAVIO.ErrorCode.Ok)
        {
            DeviceSerial = deviceSerial;
            _readerName = _reader.info().readerTypeToString();
            // The licence is tied to the connected device's serial. An unlicensed reader still
            // starts the loop, which then only ages tags.
            _licensed = LicenseManager.IsValid(deviceSerial, AppSettings.Current.LicenseKey);
            PublishLicenseStatus();
            StartInventoryLoop();
        }
        else
        {
            string error = _reader.lastErrorStatusText();
            _reader.Dispose();
            _reader = null;
            SetStatus(ConnectionStatus.Disconnected, "Connect failed: " + error);
        }
    }

    private void PublishLicenseStatus()
    {
        if (_licensed)
        {
            SetStatus(ConnectionStatus.Connected, $"{_readerName} (S/N {DeviceSerial})");
        }
        else
        {
            SetStatus(ConnectionStatus.Unlicensed,
                string.Concat(_readerName, " S/N ", DeviceSerial, " — not licensed. Enter the license key in Configuration."));
        }
    }

    public void RevalidateLicense()
    {
        // Without a reader this does nothing. Otherwise the running loop sees the new result on
        // its next cycle through the volatile flag.
        if (_reader == null) return;
        _licensed = LicenseManager.IsValid(DeviceSerial, AppSettings.Current.LicenseKey);
        PublishLicenseStatus();
    }

    private void OnDisconnected()
    {
        StopInventoryLoop();
        _reader?.Dispose();
        _reader = null;
        DeviceSerial = "";
        _licensed = false;
        // Every active tag is reported inactive, but _lastSeen is kept. Tags seen again after a
        // reconnect therefore come back as reactivated unless they expire first.
        foreach (var idd in _activeTags)
            Dispatch(() => OnTagInactive?.Invoke(idd));
        _activeTags.Clear();
        SetStatus(ConnectionStatus.Disconnected, "Reader disconnected — waiting for reconnect");
    }

    private void StartInventoryLoop()
    {
        _inventoryCts = new System.Threading.CancellationTokenSource();
        var ct = _inventoryCts.Token;
        _inventoryTask = System.Threading.Tasks.Task.Run(() => InventoryLoop(ct), ct);
    }

    private void StopInventoryLoop()
    {
        _inventoryCts?.Cancel();
        // Off the UI thread (USB events) the loop ends its cycle before the reader is disposed or
        // the tag sets change. The UI thread does not wait, because the loop's events wait for it.
        if (_inventoryTask is not null && !System.Windows.Application.Current.Dispatcher.CheckAccess())
            System.Threading.Tasks.Task.WaitAny(_inventoryTask);
        _inventoryCts?.Dispose();
        _inventoryCts = null;
    }

    private void InventoryLoop(System.Threading.CancellationToken token)
    {
        var reader = _reader;
        if (reader is null) return;

        reader.hm().setUsageMode(NORTAVIO.Hm.UsageMode.UseQueue);

        while (!token.IsCancellationRequested)
        {
            // Unlicensed cycles skip inventory, so the cycle count stands still and no tag turns
            // inactive by missed cycles. Time-based expiry still runs.
            if (_licensed)
            {
                // An exception from one cycle is discarded and the loop carries on.
                try
                {
                    RunInventory(reader);
                }
                catch (System.Exception) { }
            }

            CheckInactiveAndExpired();

            try { System.Threading.Tasks.Task.Delay(InventoryInterval, token).Wait(token); }
            catch (System.OperationCanceledException) { break; }
        }
    }

    private void RunInventory(NORTAVIO.ReaderModule reader)
    {
        int rc = reader.hm().inventory(true);

        // While the reader answers busy, up to ten more inventories are tried with an
        // InventoryParam. The queue is then read whatever rc holds.
        for (int busyRetry = 0; rc == NORTAVIO.ReaderStatus.Busy && busyRetry < 10; busyRetry++)
        {
            var p = new NORTAVIO.InventoryParam();
            p.setMode(NORTAVIO.InventoryParam.ModeMore, true);
            rc = reader.hm().inventory(true, p);
        }

        // The count advances once per call even when no tag answers, which lets absent tags reach
        // the missed-cycle limit.
        _cycleCount++;
        var now = System.DateTime.UtcNow;
        var newTags = new System.Collections.Generic.List<(
            string idd,
            NORTAVIO.TagHandler.ThIso15693 handler,
            bool isNewTag,
            byte? afiToWrite,
            TagDataModel? payloadToWrite,
            bool doFullRead)>();
        var reinventories = new System.Collections.Generic.List<(string idd, NORTAVIO.TagHandler.ThIso15693 handler, byte afiToWrite)>();
        var reinventoryWrites = new System.Collections.Generic.List<(string idd, NORTAVIO.TagHandler.ThIso15693 handler, TagDataModel model, byte? afi)>();
        var doFullReads = new System.Collections.Generic.List<(string idd, NORTAVIO.TagHandler.ThIso15693 handler)>();

        while (reader.hm().queueItemCount() > 0)
        {
            var item = reader.hm().popItem();
            if (item is null) break;

            string idd = item.iddToHexString();
            // A tag never seen, or already expired, counts as new. One still remembered but no
            // longer active counts as returned.
            bool isRemovedAndReturned = _lastSeen.ContainsKey(idd) && !_activeTags.Contains(idd);
            bool isNew = !_lastSeen.ContainsKey(idd);
            // All three pending requests are taken out of their dictionaries as soon as the tag is
            // seen, before the branches below choose what to act on.
            bool needAfiWrite = _pendingAfiWrites.TryRemove(idd, out byte pendingAfi);
            bool needPayloadWrite = _pendingPayloadWrites.TryRemove(idd, out var pendingPayload);
            bool needFullRead = _pendingFullReads.TryRemove(idd, out _);
            // Where no handler can be made, the requests go back for the next sighting unless a
            // newer one has come in meanwhile.
            void Requeue()
            {
                if (needAfiWrite) _pendingAfiWrites.TryAdd(idd, pendingAfi);
                if (needPayloadWrite) _pendingPayloadWrites.TryAdd(idd, pendingPayload!);
                if (needFullRead) _pendingFullReads.TryAdd(idd, 1);
            }

            // New and returned tags get the full path: events, an optional payload write and a
            // decode. An already active tag gets work only when a request is pending. A payload
            // write takes precedence over an AFI write, and an AFI write over a full read.
            if (isNew || isRemovedAndReturned)
            {
                NORTAVIO.TagHandler.ThIso15693? handler = null;
                try { handler = reader.hm().createTagHandler(item) as NORTAVIO.TagHandler.ThIso15693; }
                catch { /* handler creation failed */ }

                // A tag whose handler can't be created is skipped before it is marked seen, so it
                // counts as new or returned again next cycle.
                if (handler is null) { Requeue(); item.clear(); continue; }

                // A pending AFI request wins. Otherwise Sensitize or Desensitize mode supplies the
                // library AFI value, and any other mode passes null.
                byte? afi = needAfiWrite ? pendingAfi :
                    _securityMode switch
                    {
                        SecurityMode.Sensitize => LibraryAfi.Sensitized,
                        SecurityMode.Desensitize => LibraryAfi.Desensitized,
                        _ => (byte?)null
                    };

                newTags.Add((idd, handler, isNew, afi, needPayloadWrite ? pendingPayload : null, needFullRead));
            }
            else if (needPayloadWrite)
            {
                NORTAVIO.TagHandler.ThIso15693? handler = null;
                try { handler = reader.hm().createTagHandler(item) as NORTAVIO.TagHandler.ThIso15693; }
                catch { /* handler creation failed */ }
                // Any pending AFI travels with the payload and is handed to the decoder after the
                // write.
                if (handler is not null)
                    reinventoryWrites.Add((idd, handler, pendingPayload!, needAfiWrite ? pendingAfi : null));
                else
                    Requeue();
            }
            else if (needAfiWrite)
            {
                NORTAVIO.TagHandler.ThIso15693? handler = null;
                try { handler = reader.hm().createTagHandler(item) as NORTAVIO.TagHandler.ThIso15693; }
                catch { /* handler creation failed */ }
                if (handler is not null)
                    reinventories.Add((idd, handler, pendingAfi));
                else
                    Requeue();
            }
            else if (needFullRead)
            {
                NORTAVIO.TagHandler.ThIso15693? handler = null;
                try { handler = reader.hm().createTagHandler(item) as NORTAVIO.TagHandler.ThIso15693; }
                catch { /* handler creation failed */ }
                if (handler is not null)
                    doFullReads.Add((idd, handler));
                else
                    Requeue();
            }

            // Every tag reaching this point is stamped with the current cycle and marked active.
            _lastSeen[idd] = now;
            _lastSeenCycle[idd] = _cycleCount;
            _activeTags.Add(idd);
            item.clear();
        }

        // Tag operations run only after the queue is emptied. Because Dispatch blocks, the UI
        // handles the appeared or reactivated event before the decode result arrives.
        foreach (var (idd, handler, isNewTag, afiToWrite, payloadToWrite, doFullRead) in newTags)
        {
            string capturedIdd = idd;
            if (isNewTag)
                Dispatch(() => OnTagAppeared?.Invoke(capturedIdd));
            else
                Dispatch(() => OnTagReactivated?.Invoke(capturedIdd));

            // The payload is written before decoding, so the decode reads the tag after the write.
            if (payloadToWrite is not null && handler is not null)
                TagDecoder.WritePayload(handler, payloadToWrite);

            var result = _decoder.Decode(handler!, idd, afiToWrite, doFullRead);
            handler?.Dispose();
            Dispatch(() => OnTagDecoded?.Invoke(result));
        }

        foreach (var (idd, handler, model, afi) in reinventoryWrites)
        {
            TagDecoder.WritePayload(handler, model);
            var result = _decoder.Decode(handler, idd, afi, doFullRead: false);
            handler.Dispose();
            Dispatch(() => OnTagDecoded?.Invoke(result));
        }

        foreach (var (idd, handler, afiToWrite) in reinventories)
        {
            bool afiWriteSuccess = TagDecoder.WriteAfi(handler, afiToWrite);
            handler.Dispose();
            // OnAfiUpdated fires only when the write reports success, and no decode result is
            // raised for an AFI-only change.
            if (afiWriteSuccess)
            {
                string capturedIdd = idd;
                byte capturedAfi = afiToWrite;
                Dispatch(() => OnAfiUpdated?.Invoke(capturedIdd, capturedAfi));
            }
        }

        foreach (var (idd, handler) in doFullReads)
        {
            var result = _decoder.Decode(handler, idd, afiToWrite: null, doFullRead: true);
            handler.Dispose();
            Dispatch(() => OnTagDecoded?.Invoke(result));
        }
    }

    private void CheckInactiveAndExpired()
    {
        var cutoff = GetExpiryCutoff();
        System.Collections.Generic.List<string>? inactiveNow = null;
        System.Collections.Generic.List<string>? expire = null;

        // Tags are gathered first and removed after the loop, because changing a Dictionary while
        // enumerating it throws.
        foreach (var (idd, lastTime) in _lastSeen)
        {
            // An active tag can only go inactive here. It expires on a later pass, once it is
            // inactive and older than the cutoff.
            bool active = _activeTags.Contains(idd);
            if (!active && lastTime < cutoff)
            {
                (expire ??= new()).Add(idd);
            }
            else if (active && _lastSeenCycle.TryGetValue(idd, out ulong cycle)
                            && _cycleCount - cycle >= InactiveMissedCycles)
            {
                (inactiveNow ??= new()).Add(idd);
            }
        }

        if (inactiveNow is not null)
        {
            foreach (var idd in inactiveNow)
            {
                _activeTags.Remove(idd);
                Dispatch(() => OnTagInactive?.Invoke(idd));
            }
        }
        if (expire is not null)
        {
            foreach (var idd in expire)
            {
                _lastSeen.Remove(idd);
                _lastSeenCycle.Remove(idd);
                _activeTags.Remove(idd);
                Dispatch(() => OnTagExpired?.Invoke(idd));
            }
        }
    }

    private void SetStatus(ConnectionStatus status, string detail)
    {
        Status = status;
        Dispatch(() => OnStatusChanged?.Invoke(status, detail));
    }

    private static void Dispatch(System.Action action)
    {
        // Invoke runs the action on the UI thread and blocks the caller until it finishes, so a
        // slow handler slows the inventory loop.
        System.Windows.Application.Current.Dispatcher.Invoke(action);
    }

    public void Dispose()
    {
        StopInventoryLoop();
        NORTAVIO.UsbManager.stopDiscover();
        _reader?.Dispose();
    }
}
