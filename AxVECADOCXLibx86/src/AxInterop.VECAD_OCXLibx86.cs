/*
 * Exposes events of a control hosted through the Windows Forms AxHost base as .NET events, plus
 * one forwarding method. Every event keeps its subscribers as a single multicast delegate in its
 * own field. Its add and remove accessors change that field without a lock: they read the current
 * delegate, build a new combined or reduced one, and publish it with Interlocked.CompareExchange,
 * retrying whenever another thread changed the field in between. DisplaySetActivePage hands its
 * two integers to ocx and returns the reply, but throws InvalidActiveXStateException while ocx is
 * null.
 */
namespace AxVECAD_OCXLibx86
{
    using System;

    public partial class AxVecad : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Subscribers live in af as one multicast delegate. A combined delegate cannot be edited
        /// after it is built, so both accessors below replace the whole field rather than changing
        /// the stored list.
        /// </summary>
        public event _DVecadEvents_ViewEventHandler View
        {
            // Runs for View += handler. Several threads may subscribe at once, and the
            // compare-and-swap loop keeps every addition instead of letting a later write
            // overwrite an earlier one.
            add
            {
                _DVecadEvents_ViewEventHandler handler;
                // The field is read once, before the loop. Later passes take their snapshot from
                // the value CompareExchange returns, so af is not read a second time.
                _DVecadEvents_ViewEventHandler viewEvent = this.af;
                // Trace of a race: af holds [A] and this thread builds [A, C]. If another thread
                // stored [A, B] first, CompareExchange returns [A, B], which does not match the
                // snapshot [A]. The loop then runs again, combines onto [A, B] and stores [A, B,
                // C].
                do
                {
                    handler = viewEvent;
                    // Delegate.Combine appends value after the existing handlers, so handlers run
                    // in subscription order. With af null the result is value itself; with value
                    // null it is the unchanged list; with both null it is null. The cast is needed
                    // because Combine returns the base Delegate type.
                    _DVecadEvents_ViewEventHandler value2 = (_DVecadEvents_ViewEventHandler) Delegate.Combine(handler, value);
                    // Writes value2 only if af still holds the snapshot, and either way returns
                    // what af held just before the call. The loop test compares that returned
                    // value with the snapshot.
                    viewEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_ViewEventHandler>(ref this.af, value2, handler);
                }
                while (viewEvent != handler);
            }
            // Runs for View -= handler with the same retry scheme, except that it shrinks the list
            // instead of growing it.
            remove
            {
                _DVecadEvents_ViewEventHandler handler;
                _DVecadEvents_ViewEventHandler viewEvent = this.af;
                do
                {
                    handler = viewEvent;
                    // Delegate.Remove drops the last occurrence of value. For example, [A, B, A]
                    // minus A gives [A, B], and [A] minus A gives null, meaning no subscribers
                    // remain. [A, B] minus C finds no match and returns [A, B], so removing an
                    // unknown handler changes nothing and raises no error.
                    _DVecadEvents_ViewEventHandler value2 = (_DVecadEvents_ViewEventHandler) Delegate.Remove(handler, value);
                    // Publishes the shorter list only if no other thread replaced af after the
                    // snapshot. Otherwise the next pass removes from the newer list, so a handler
                    // added concurrently is kept.
                    viewEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_ViewEventHandler>(ref this.af, value2, handler);
                }
                while (viewEvent != handler);
            }
        }

        /// <summary>
        /// Kept in ag. Each event has its own field, so subscribing here leaves the handler lists
        /// of every other event untouched.
        /// </summary>
        public event _DVecadEvents_EngraveEventHandler EngraveEvent
        {
            add
            {
                _DVecadEvents_EngraveEventHandler handler;
                _DVecadEvents_EngraveEventHandler engraveEvent = this.ag;
                do
                {
                    handler = engraveEvent;
                    // Subscribing the same handler twice stores it twice, e.g. [A] plus A becomes
                    // [A, A], and the list then calls A twice whenever it is invoked.
                    _DVecadEvents_EngraveEventHandler value2 = (_DVecadEvents_EngraveEventHandler) Delegate.Combine(handler, value);
                    engraveEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_EngraveEventHandler>(ref this.ag, value2, handler);
                }
                while (engraveEvent != handler);
            }
            remove
            {
                _DVecadEvents_EngraveEventHandler handler;
                _DVecadEvents_EngraveEventHandler engraveEvent = this.ag;
                do
                {
                    handler = engraveEvent;
                    // One removal undoes one subscription: [A, A] minus A leaves [A], so a handler
                    // added twice needs two removals.
                    _DVecadEvents_EngraveEventHandler value2 = (_DVecadEvents_EngraveEventHandler) Delegate.Remove(handler, value);
                    engraveEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_EngraveEventHandler>(ref this.ag, value2, handler);
                }
                while (engraveEvent != handler);
            }
        }

        /// <summary>
        /// Kept in ah. Concurrent add and remove calls do not lose updates, because every change
        /// reaches ah only through CompareExchange against the value it was computed from.
        /// </summary>
        public event _DVecadEvents_EntEraseEventHandler EntErase
        {
            add
            {
                _DVecadEvents_EntEraseEventHandler handler;
                _DVecadEvents_EntEraseEventHandler entEraseEvent = this.ah;
                do
                {
                    handler = entEraseEvent;
                    // While ah is null, Combine returns value itself, so the first subscriber
                    // becomes the field's whole content.
                    _DVecadEvents_EntEraseEventHandler value2 = (_DVecadEvents_EntEraseEventHandler) Delegate.Combine(handler, value);
                    entEraseEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_EntEraseEventHandler>(ref this.ah, value2, handler);
                }
                while (entEraseEvent != handler);
            }
            remove
            {
                _DVecadEvents_EntEraseEventHandler handler;
                _DVecadEvents_EntEraseEventHandler entEraseEvent = this.ah;
                do
                {
                    handler = entEraseEvent;
                    // Matching uses delegate equality, meaning the same target object and the same
                    // method. A separately created delegate for the same instance method therefore
                    // still unsubscribes the original.
                    _DVecadEvents_EntEraseEventHandler value2 = (_DVecadEvents_EntEraseEventHandler) Delegate.Remove(handler, value);
                    entEraseEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_EntEraseEventHandler>(ref this.ah, value2, handler);
                }
                while (entEraseEvent != handler);
            }
        }

        /// <summary>
        /// Kept in ai, separate from aq used by CEntMove, so handlers on one of these two events
        /// never receive the other's subscriptions.
        /// </summary>
        public event _DVecadEvents_EntMoveEventHandler EntMove
        {
            add
            {
                _DVecadEvents_EntMoveEventHandler handler;
                _DVecadEvents_EntMoveEventHandler entMoveEvent = this.ai;
                do
                {
                    handler = entMoveEvent;
                    // value may itself be multicast, in which case its whole list is appended in
                    // order, e.g. [A] plus [B, C] gives [A, B, C].
                    _DVecadEvents_EntMoveEventHandler value2 = (_DVecadEvents_EntMoveEventHandler) Delegate.Combine(handler, value);
                    entMoveEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_EntMoveEventHandler>(ref this.ai, value2, handler);
                }
                while (entMoveEvent != handler);
            }
            remove
            {
                _DVecadEvents_EntMoveEventHandler handler;
                _DVecadEvents_EntMoveEventHandler entMoveEvent = this.ai;
                do
                {
                    handler = entMoveEvent;
                    // A multicast value is removed only where its list appears as a contiguous
                    // run. [A, B, C, D] minus [B, C] gives [A, D], while [A, C, B] minus [B, C]
                    // has no such run and stays as it was.
                    _DVecadEvents_EntMoveEventHandler value2 = (_DVecadEvents_EntMoveEventHandler) Delegate.Remove(handler, value);
                    entMoveEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_EntMoveEventHandler>(ref this.ai, value2, handler);
                }
                while (entMoveEvent != handler);
            }
        }

        /// <summary>
        /// Kept in aj. The accessors match the View ones except for field and delegate type, so any
        /// change to the retry scheme has to be made in each event separately.
        /// </summary>
        public event _DVecadEvents_CEntGetNameEventHandler CEntGetName
        {
            add
            {
                _DVecadEvents_CEntGetNameEventHandler handler;
                _DVecadEvents_CEntGetNameEventHandler cEntGetNameEvent = this.aj;
                do
                {
                    handler = cEntGetNameEvent;
                    _DVecadEvents_CEntGetNameEventHandler value2 = (_DVecadEvents_CEntGetNameEventHandler) Delegate.Combine(handler, value);
                    // After a failed swap the loop does not reread aj. The returned value becomes
                    // the next snapshot, so the next comparison is made against exactly what the
                    // swap saw.
                    cEntGetNameEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntGetNameEventHandler>(ref this.aj, value2, handler);
                }
                while (cEntGetNameEvent != handler);
            }
            remove
            {
                _DVecadEvents_CEntGetNameEventHandler handler;
                _DVecadEvents_CEntGetNameEventHandler cEntGetNameEvent = this.aj;
                do
                {
                    handler = cEntGetNameEvent;
                    // Removing null returns the list unchanged, so CEntGetProps -= null would
                    // leave its field alone, and the same holds for CEntGetName -= null here.
                    _DVecadEvents_CEntGetNameEventHandler value2 = (_DVecadEvents_CEntGetNameEventHandler) Delegate.Remove(handler, value);
                    cEntGetNameEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntGetNameEventHandler>(ref this.aj, value2, handler);
                }
                while (cEntGetNameEvent != handler);
            }
        }

        /// <summary>
        /// Kept in ak. The field is only ever replaced through an atomic swap, so any reader of ak
        /// sees a complete list from before or after a given change, never a half-built one.
        /// </summary>
        public event _DVecadEvents_CEntGetPropsEventHandler CEntGetProps
        {
            add
            {
                _DVecadEvents_CEntGetPropsEventHandler handler;
                _DVecadEvents_CEntGetPropsEventHandler cEntGetPropsEvent = this.ak;
                do
                {
                    handler = cEntGetPropsEvent;
                    // Each pass builds a fresh delegate, and a lost race just discards it.
                    // Contention therefore costs extra allocations and retries, but no
                    // subscriptions.
                    _DVecadEvents_CEntGetPropsEventHandler value2 = (_DVecadEvents_CEntGetPropsEventHandler) Delegate.Combine(handler, value);
                    cEntGetPropsEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntGetPropsEventHandler>(ref this.ak, value2, handler);
                }
                while (cEntGetPropsEvent != handler);
            }
            remove
            {
                _DVecadEvents_CEntGetPropsEventHandler handler;
                _DVecadEvents_CEntGetPropsEventHandler cEntGetPropsEvent = this.ak;
                do
                {
                    handler = cEntGetPropsEvent;
                    // Removing from an empty event has no effect: with ak null, Remove returns
                    // null, the swap stores null over null, and the loop ends after one pass.
                    _DVecadEvents_CEntGetPropsEventHandler value2 = (_DVecadEvents_CEntGetPropsEventHandler) Delegate.Remove(handler, value);
                    cEntGetPropsEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntGetPropsEventHandler>(ref this.ak, value2, handler);
                }
                while (cEntGetPropsEvent != handler);
            }
        }

        /// <summary>
        /// Kept in al. If building the new list throws, al is untouched, because the swap only
        /// happens after Combine or Remove has returned.
        /// </summary>
        public event _DVecadEvents_CEntPutPropEventHandler CEntPutProp
        {
            add
            {
                _DVecadEvents_CEntPutPropEventHandler handler;
                _DVecadEvents_CEntPutPropEventHandler cEntPutPropEvent = this.al;
                do
                {
                    handler = cEntPutPropEvent;
                    _DVecadEvents_CEntPutPropEventHandler value2 = (_DVecadEvents_CEntPutPropEventHandler) Delegate.Combine(handler, value);
                    cEntPutPropEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntPutPropEventHandler>(ref this.al, value2, handler);
                }
                while (cEntPutPropEvent != handler);
            }
            remove
            {
                _DVecadEvents_CEntPutPropEventHandler handler;
                _DVecadEvents_CEntPutPropEventHandler cEntPutPropEvent = this.al;
                do
                {
                    handler = cEntPutPropEvent;
                    // Removing a handler from the middle keeps the others in order: [A, B, C]
                    // minus B gives [A, C].
                    _DVecadEvents_CEntPutPropEventHandler value2 = (_DVecadEvents_CEntPutPropEventHandler) Delegate.Remove(handler, value);
                    cEntPutPropEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntPutPropEventHandler>(ref this.al, value2, handler);
                }
                while (cEntPutPropEvent != handler);
            }
        }

        /// <summary>
        /// Kept in am. The loop ends on the first pass unless another thread changes am between the
        /// read and the swap.
        /// </summary>
        public event _DVecadEvents_CEntGetExtsEventHandler CEntGetExts
        {
            add
            {
                _DVecadEvents_CEntGetExtsEventHandler handler;
                _DVecadEvents_CEntGetExtsEventHandler cEntGetExtsEvent = this.am;
                do
                {
                    handler = cEntGetExtsEvent;
                    _DVecadEvents_CEntGetExtsEventHandler value2 = (_DVecadEvents_CEntGetExtsEventHandler) Delegate.Combine(handler, value);
                    cEntGetExtsEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntGetExtsEventHandler>(ref this.am, value2, handler);
                }
                while (cEntGetExtsEvent != handler);
            }
            remove
            {
                _DVecadEvents_CEntGetExtsEventHandler handler;
                _DVecadEvents_CEntGetExtsEventHandler cEntGetExtsEvent = this.am;
                do
                {
                    handler = cEntGetExtsEvent;
                    // Suppose two threads each remove A from [A, A]. The first stores [A]; the
                    // second's swap fails, so it retries from [A] and stores null, and both
                    // removals take effect.
                    _DVecadEvents_CEntGetExtsEventHandler value2 = (_DVecadEvents_CEntGetExtsEventHandler) Delegate.Remove(handler, value);
                    cEntGetExtsEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntGetExtsEventHandler>(ref this.am, value2, handler);
                }
                while (cEntGetExtsEvent != handler);
            }
        }

        /// <summary>
        /// Kept in an. Each failed pass means some other thread's swap succeeded, so the callers as
        /// a whole keep making progress even while one of them retries.
        /// </summary>
        public event _DVecadEvents_CEntNumGripsEventHandler CEntNumGrips
        {
            add
            {
                _DVecadEvents_CEntNumGripsEventHandler handler;
                _DVecadEvents_CEntNumGripsEventHandler cEntNumGripsEvent = this.an;
                do
                {
                    handler = cEntNumGripsEvent;
                    // Suppose two threads add B and C to an empty event. One stores its delegate
                    // alone, the other's swap returns that delegate instead of null, and its retry
                    // stores both, in the order the swaps succeeded.
                    _DVecadEvents_CEntNumGripsEventHandler value2 = (_DVecadEvents_CEntNumGripsEventHandler) Delegate.Combine(handler, value);
                    cEntNumGripsEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntNumGripsEventHandler>(ref this.an, value2, handler);
                }
                while (cEntNumGripsEvent != handler);
            }
            remove
            {
                _DVecadEvents_CEntNumGripsEventHandler handler;
                _DVecadEvents_CEntNumGripsEventHandler cEntNumGripsEvent = this.an;
                do
                {
                    handler = cEntNumGripsEvent;
                    _DVecadEvents_CEntNumGripsEventHandler value2 = (_DVecadEvents_CEntNumGripsEventHandler) Delegate.Remove(handler, value);
                    cEntNumGripsEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntNumGripsEventHandler>(ref this.an, value2, handler);
                }
                while (cEntNumGripsEvent != handler);
            }
        }

        /// <summary>
        /// Kept in ao. No lock object is involved, so subscribing from code that already holds
        /// other locks cannot deadlock on this event.
        /// </summary>
        public event _DVecadEvents_CEntGetGripEventHandler CEntGetGrip
        {
            add
            {
                _DVecadEvents_CEntGetGripEventHandler handler;
                _DVecadEvents_CEntGetGripEventHandler cEntGetGripEvent = this.ao;
                do
                {
                    handler = cEntGetGripEvent;
                    _DVecadEvents_CEntGetGripEventHandler value2 = (_DVecadEvents_CEntGetGripEventHandler) Delegate.Combine(handler, value);
                    cEntGetGripEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntGetGripEventHandler>(ref this.ao, value2, handler);
                }
                while (cEntGetGripEvent != handler);
            }
            remove
            {
                _DVecadEvents_CEntGetGripEventHandler handler;
                _DVecadEvents_CEntGetGripEventHandler cEntGetGripEvent = this.ao;
                do
                {
                    handler = cEntGetGripEvent;
                    // If ao is null, Remove returns null whatever value is, so unsubscribing from
                    // an event with no subscribers leaves it empty.
                    _DVecadEvents_CEntGetGripEventHandler value2 = (_DVecadEvents_CEntGetGripEventHandler) Delegate.Remove(handler, value);
                    cEntGetGripEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntGetGripEventHandler>(ref this.ao, value2, handler);
                }
                while (cEntGetGripEvent != handler);
            }
        }

        /// <summary>
        /// Kept in ap. The cast after Combine and Remove restores the event's own delegate type,
        /// which CompareExchange needs as its type argument to update ap.
        /// </summary>
        public event _DVecadEvents_CEntMoveGripEventHandler CEntMoveGrip
        {
            add
            {
                _DVecadEvents_CEntMoveGripEventHandler handler;
                _DVecadEvents_CEntMoveGripEventHandler cEntMoveGripEvent = this.ap;
                do
                {
                    handler = cEntMoveGripEvent;
                    _DVecadEvents_CEntMoveGripEventHandler value2 = (_DVecadEvents_CEntMoveGripEventHandler) Delegate.Combine(handler, value);
                    cEntMoveGripEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntMoveGripEventHandler>(ref this.ap, value2, handler);
                }
                while (cEntMoveGripEvent != handler);
            }
            remove
            {
                _DVecadEvents_CEntMoveGripEventHandler handler;
                _DVecadEvents_CEntMoveGripEventHandler cEntMoveGripEvent = this.ap;
                do
                {
                    handler = cEntMoveGripEvent;
                    _DVecadEvents_CEntMoveGripEventHandler value2 = (_DVecadEvents_CEntMoveGripEventHandler) Delegate.Remove(handler, value);
                    cEntMoveGripEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntMoveGripEventHandler>(ref this.ap, value2, handler);
                }
                while (cEntMoveGripEvent != handler);
            }
        }

        /// <summary>
        /// Kept in aq. Subscribing here does not subscribe to EntMove, which keeps its own list in
        /// ai, and unsubscribing here only searches aq.
        /// </summary>
        public event _DVecadEvents_CEntMoveEventHandler CEntMove
        {
            add
            {
                _DVecadEvents_CEntMoveEventHandler handler;
                _DVecadEvents_CEntMoveEventHandler cEntMoveEvent = this.aq;
                do
                {
                    handler = cEntMoveEvent;
                    _DVecadEvents_CEntMoveEventHandler value2 = (_DVecadEvents_CEntMoveEventHandler) Delegate.Combine(handler, value);
                    cEntMoveEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntMoveEventHandler>(ref this.aq, value2, handler);
                }
                while (cEntMoveEvent != handler);
            }
            remove
            {
                _DVecadEvents_CEntMoveEventHandler handler;
                _DVecadEvents_CEntMoveEventHandler cEntMoveEvent = this.aq;
                do
                {
                    handler = cEntMoveEvent;
                    _DVecadEvents_CEntMoveEventHandler value2 = (_DVecadEvents_CEntMoveEventHandler) Delegate.Remove(handler, value);
                    cEntMoveEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntMoveEventHandler>(ref this.aq, value2, handler);
                }
                while (cEntMoveEvent != handler);
            }
        }

        /// <summary>
        /// Kept in ar, separate from the bd field of EntRotate, so each of the two rotate events
        /// has its own subscribers.
        /// </summary>
        public event _DVecadEvents_CEntRotateEventHandler CEntRotate
        {
            add
            {
                _DVecadEvents_CEntRotateEventHandler handler;
                _DVecadEvents_CEntRotateEventHandler cEntRotateEvent = this.ar;
                do
                {
                    handler = cEntRotateEvent;
                    // Combine here, as elsewhere, returns a new delegate and leaves the snapshot
                    // untouched, so a failed swap needs no undo.
                    _DVecadEvents_CEntRotateEventHandler value2 = (_DVecadEvents_CEntRotateEventHandler) Delegate.Combine(handler, value);
                    cEntRotateEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntRotateEventHandler>(ref this.ar, value2, handler);
                }
                while (cEntRotateEvent != handler);
            }
            remove
            {
                _DVecadEvents_CEntRotateEventHandler handler;
                _DVecadEvents_CEntRotateEventHandler cEntRotateEvent = this.ar;
                do
                {
                    handler = cEntRotateEvent;
                    _DVecadEvents_CEntRotateEventHandler value2 = (_DVecadEvents_CEntRotateEventHandler) Delegate.Remove(handler, value);
                    cEntRotateEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntRotateEventHandler>(ref this.ar, value2, handler);
                }
                while (cEntRotateEvent != handler);
            }
        }

        /// <summary>
        /// Kept in at, separate from the be field of EntScale. Subscribing to both events registers
        /// two independent entries, one in each field.
        /// </summary>
        public event _DVecadEvents_CEntScaleEventHandler CEntScale
        {
            add
            {
                _DVecadEvents_CEntScaleEventHandler handler;
                _DVecadEvents_CEntScaleEventHandler cEntScaleEvent = this.at;
                do
                {
                    handler = cEntScaleEvent;
                    _DVecadEvents_CEntScaleEventHandler value2 = (_DVecadEvents_CEntScaleEventHandler) Delegate.Combine(handler, value);
                    cEntScaleEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntScaleEventHandler>(ref this.at, value2, handler);
                }
                while (cEntScaleEvent != handler);
            }
            remove
            {
                _DVecadEvents_CEntScaleEventHandler handler;
                _DVecadEvents_CEntScaleEventHandler cEntScaleEvent = this.at;
                do
                {
                    handler = cEntScaleEvent;
                    // Removal here searches only at's list, so a handler subscribed to EntScale is
                    // not affected by CEntScale -= handler.
                    _DVecadEvents_CEntScaleEventHandler value2 = (_DVecadEvents_CEntScaleEventHandler) Delegate.Remove(handler, value);
                    cEntScaleEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntScaleEventHandler>(ref this.at, value2, handler);
                }
                while (cEntScaleEvent != handler);
            }
        }

        /// <summary>
        /// Kept in au. A snapshot taken here can already be out of date when CompareExchange runs;
        /// the returned value reveals that and drives the retry.
        /// </summary>
        public event _DVecadEvents_CEntMirrorEventHandler CEntMirror
        {
            add
            {
                _DVecadEvents_CEntMirrorEventHandler handler;
                _DVecadEvents_CEntMirrorEventHandler cEntMirrorEvent = this.au;
                do
                {
                    handler = cEntMirrorEvent;
                    _DVecadEvents_CEntMirrorEventHandler value2 = (_DVecadEvents_CEntMirrorEventHandler) Delegate.Combine(handler, value);
                    cEntMirrorEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntMirrorEventHandler>(ref this.au, value2, handler);
                }
                while (cEntMirrorEvent != handler);
            }
            remove
            {
                _DVecadEvents_CEntMirrorEventHandler handler;
                _DVecadEvents_CEntMirrorEventHandler cEntMirrorEvent = this.au;
                do
                {
                    handler = cEntMirrorEvent;
                    _DVecadEvents_CEntMirrorEventHandler value2 = (_DVecadEvents_CEntMirrorEventHandler) Delegate.Remove(handler, value);
                    cEntMirrorEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntMirrorEventHandler>(ref this.au, value2, handler);
                }
                while (cEntMirrorEvent != handler);
            }
        }

        /// <summary>
        /// Kept in av. Add and remove are symmetric: adding A and then removing A returns av to a
        /// list equal to the one before, e.g. [B] to [B, A] and back to [B].
        /// </summary>
        public event _DVecadEvents_CEntDisplayEventHandler CEntDisplay
        {
            add
            {
                _DVecadEvents_CEntDisplayEventHandler handler;
                _DVecadEvents_CEntDisplayEventHandler cEntDisplayEvent = this.av;
                do
                {
                    handler = cEntDisplayEvent;
                    // With only this thread active, one pass suffices: the snapshot is [A], the
                    // combined list is [A, B], the swap returns [A], the test matches and the
                    // accessor returns.
                    _DVecadEvents_CEntDisplayEventHandler value2 = (_DVecadEvents_CEntDisplayEventHandler) Delegate.Combine(handler, value);
                    cEntDisplayEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntDisplayEventHandler>(ref this.av, value2, handler);
                }
                while (cEntDisplayEvent != handler);
            }
            remove
            {
                _DVecadEvents_CEntDisplayEventHandler handler;
                _DVecadEvents_CEntDisplayEventHandler cEntDisplayEvent = this.av;
                do
                {
                    handler = cEntDisplayEvent;
                    _DVecadEvents_CEntDisplayEventHandler value2 = (_DVecadEvents_CEntDisplayEventHandler) Delegate.Remove(handler, value);
                    cEntDisplayEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CEntDisplayEventHandler>(ref this.av, value2, handler);
                }
                while (cEntDisplayEvent != handler);
            }
        }

        /// <summary>
        /// Kept in aw. Every accessor returns only after its own change is stored, so once EntLoad
        /// += handler completes, the handler is in aw until it is removed.
        /// </summary>
        public event _DVecadEvents_EntLoadEventHandler EntLoad
        {
            add
            {
                _DVecadEvents_EntLoadEventHandler handler;
                _DVecadEvents_EntLoadEventHandler entLoadEvent = this.aw;
                do
                {
                    handler = entLoadEvent;
                    _DVecadEvents_EntLoadEventHandler value2 = (_DVecadEvents_EntLoadEventHandler) Delegate.Combine(handler, value);
                    entLoadEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_EntLoadEventHandler>(ref this.aw, value2, handler);
                }
                while (entLoadEvent != handler);
            }
            remove
            {
                _DVecadEvents_EntLoadEventHandler handler;
                _DVecadEvents_EntLoadEventHandler entLoadEvent = this.aw;
                do
                {
                    handler = entLoadEvent;
                    // Trace: aw holds [A, B] and removing B gives [A]. If another thread had
                    // meanwhile added C, the swap returns [A, B, C] and the test fails, so the
                    // retry removes B from that list and stores [A, C].
                    _DVecadEvents_EntLoadEventHandler value2 = (_DVecadEvents_EntLoadEventHandler) Delegate.Remove(handler, value);
                    entLoadEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_EntLoadEventHandler>(ref this.aw, value2, handler);
                }
                while (entLoadEvent != handler);
            }
        }

        /// <summary>
        /// Kept in ax. The retry loop here, as in the other events, has no upper bound on passes
        /// and ends only when a swap succeeds.
        /// </summary>
        public event _DVecadEvents_EntCopyEventHandler EntCopy
        {
            add
            {
                _DVecadEvents_EntCopyEventHandler handler;
                _DVecadEvents_EntCopyEventHandler entCopyEvent = this.ax;
                do
                {
                    handler = entCopyEvent;
                    _DVecadEvents_EntCopyEventHandler value2 = (_DVecadEvents_EntCopyEventHandler) Delegate.Combine(handler, value);
                    entCopyEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_EntCopyEventHandler>(ref this.ax, value2, handler);
                }
                while (entCopyEvent != handler);
            }
            remove
            {
                _DVecadEvents_EntCopyEventHandler handler;
                _DVecadEvents_EntCopyEventHandler entCopyEvent = this.ax;
                do
                {
                    handler = entCopyEvent;
                    _DVecadEvents_EntCopyEventHandler value2 = (_DVecadEvents_EntCopyEventHandler) Delegate.Remove(handler, value);
                    entCopyEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_EntCopyEventHandler>(ref this.ax, value2, handler);
                }
                while (entCopyEvent != handler);
            }
        }

        /// <summary>
        /// Kept in ay. A handler subscribed while another thread unsubscribes a different one ends
        /// up in the list either way, since whichever swap loses recomputes from the winner's
        /// result.
        /// </summary>
        public event _DVecadEvents_CCmdExecuteEventHandler CCmdExecute
        {
            add
            {
                _DVecadEvents_CCmdExecuteEventHandler handler;
                _DVecadEvents_CCmdExecuteEventHandler cCmdExecuteEvent = this.ay;
                do
                {
                    handler = cCmdExecuteEvent;
                    // Adding the very same delegate a second time is not deduplicated, so both
                    // entries stay in ay.
                    _DVecadEvents_CCmdExecuteEventHandler value2 = (_DVecadEvents_CCmdExecuteEventHandler) Delegate.Combine(handler, value);
                    cCmdExecuteEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CCmdExecuteEventHandler>(ref this.ay, value2, handler);
                }
                while (cCmdExecuteEvent != handler);
            }
            remove
            {
                _DVecadEvents_CCmdExecuteEventHandler handler;
                _DVecadEvents_CCmdExecuteEventHandler cCmdExecuteEvent = this.ay;
                do
                {
                    handler = cCmdExecuteEvent;
                    _DVecadEvents_CCmdExecuteEventHandler value2 = (_DVecadEvents_CCmdExecuteEventHandler) Delegate.Remove(handler, value);
                    cCmdExecuteEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CCmdExecuteEventHandler>(ref this.ay, value2, handler);
                }
                while (cCmdExecuteEvent != handler);
            }
        }

        /// <summary>
        /// Kept in az. Invocation order follows the order of successful swaps, not the order of
        /// calls, so a thread that starts adding first but loses the race lands later in the list.
        /// </summary>
        public event _DVecadEvents_CCmdMouseMoveEventHandler CCmdMouseMove
        {
            add
            {
                _DVecadEvents_CCmdMouseMoveEventHandler handler;
                _DVecadEvents_CCmdMouseMoveEventHandler cCmdMouseMoveEvent = this.az;
                do
                {
                    handler = cCmdMouseMoveEvent;
                    _DVecadEvents_CCmdMouseMoveEventHandler value2 = (_DVecadEvents_CCmdMouseMoveEventHandler) Delegate.Combine(handler, value);
                    cCmdMouseMoveEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CCmdMouseMoveEventHandler>(ref this.az, value2, handler);
                }
                while (cCmdMouseMoveEvent != handler);
            }
            remove
            {
                _DVecadEvents_CCmdMouseMoveEventHandler handler;
                _DVecadEvents_CCmdMouseMoveEventHandler cCmdMouseMoveEvent = this.az;
                do
                {
                    handler = cCmdMouseMoveEvent;
                    _DVecadEvents_CCmdMouseMoveEventHandler value2 = (_DVecadEvents_CCmdMouseMoveEventHandler) Delegate.Remove(handler, value);
                    cCmdMouseMoveEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_CCmdMouseMoveEventHandler>(ref this.az, value2, handler);
                }
                while (cCmdMouseMoveEvent != handler);
            }
        }

        /// <summary>
        /// Kept in ba. An empty list is represented by null rather than an empty delegate, since
        /// removing the last handler yields null.
        /// </summary>
        public event _DVecadEvents_LevelProgressEventHandler LevelProgress
        {
            add
            {
                _DVecadEvents_LevelProgressEventHandler handler;
                _DVecadEvents_LevelProgressEventHandler levelProgressEvent = this.ba;
                do
                {
                    handler = levelProgressEvent;
                    _DVecadEvents_LevelProgressEventHandler value2 = (_DVecadEvents_LevelProgressEventHandler) Delegate.Combine(handler, value);
                    levelProgressEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_LevelProgressEventHandler>(ref this.ba, value2, handler);
                }
                while (levelProgressEvent != handler);
            }
            remove
            {
                _DVecadEvents_LevelProgressEventHandler handler;
                _DVecadEvents_LevelProgressEventHandler levelProgressEvent = this.ba;
                do
                {
                    handler = levelProgressEvent;
                    // Removing the only handler stores null in ba, the same value an event with no
                    // subscribers holds.
                    _DVecadEvents_LevelProgressEventHandler value2 = (_DVecadEvents_LevelProgressEventHandler) Delegate.Remove(handler, value);
                    levelProgressEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_LevelProgressEventHandler>(ref this.ba, value2, handler);
                }
                while (levelProgressEvent != handler);
            }
        }

        /// <summary>
        /// Kept in bb. Like every event here, its accessors neither block nor invoke handlers; they
        /// only rewrite the field.
        /// </summary>
        public event _DVecadEvents_MouseSnapEventHandler MouseSnap
        {
            add
            {
                _DVecadEvents_MouseSnapEventHandler handler;
                _DVecadEvents_MouseSnapEventHandler mouseSnapEvent = this.bb;
                do
                {
                    handler = mouseSnapEvent;
                    _DVecadEvents_MouseSnapEventHandler value2 = (_DVecadEvents_MouseSnapEventHandler) Delegate.Combine(handler, value);
                    mouseSnapEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_MouseSnapEventHandler>(ref this.bb, value2, handler);
                }
                while (mouseSnapEvent != handler);
            }
            remove
            {
                _DVecadEvents_MouseSnapEventHandler handler;
                _DVecadEvents_MouseSnapEventHandler mouseSnapEvent = this.bb;
                do
                {
                    handler = mouseSnapEvent;
                    _DVecadEvents_MouseSnapEventHandler value2 = (_DVecadEvents_MouseSnapEventHandler) Delegate.Remove(handler, value);
                    mouseSnapEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_MouseSnapEventHandler>(ref this.bb, value2, handler);
                }
                while (mouseSnapEvent != handler);
            }
        }

        /// <summary>
        /// Kept in bc. Delegate.Combine requires both operands to share one delegate type, and
        /// value is already typed as the event's handler, so that check cannot fail here.
        /// </summary>
        public event _DVecadEvents_PolyFillEventHandler PolyFill
        {
            add
            {
                _DVecadEvents_PolyFillEventHandler handler;
                _DVecadEvents_PolyFillEventHandler polyFillEvent = this.bc;
                do
                {
                    handler = polyFillEvent;
                    _DVecadEvents_PolyFillEventHandler value2 = (_DVecadEvents_PolyFillEventHandler) Delegate.Combine(handler, value);
                    polyFillEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_PolyFillEventHandler>(ref this.bc, value2, handler);
                }
                while (polyFillEvent != handler);
            }
            remove
            {
                _DVecadEvents_PolyFillEventHandler handler;
                _DVecadEvents_PolyFillEventHandler polyFillEvent = this.bc;
                do
                {
                    handler = polyFillEvent;
                    _DVecadEvents_PolyFillEventHandler value2 = (_DVecadEvents_PolyFillEventHandler) Delegate.Remove(handler, value);
                    polyFillEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_PolyFillEventHandler>(ref this.bc, value2, handler);
                }
                while (polyFillEvent != handler);
            }
        }

        /// <summary>
        /// Kept in bd, distinct from the ar field of CEntRotate. Duplicates and null behave as
        /// described for View.
        /// </summary>
        public event _DVecadEvents_EntRotateEventHandler EntRotate
        {
            add
            {
                _DVecadEvents_EntRotateEventHandler handler;
                _DVecadEvents_EntRotateEventHandler entRotateEvent = this.bd;
                do
                {
                    handler = entRotateEvent;
                    _DVecadEvents_EntRotateEventHandler value2 = (_DVecadEvents_EntRotateEventHandler) Delegate.Combine(handler, value);
                    entRotateEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_EntRotateEventHandler>(ref this.bd, value2, handler);
                }
                while (entRotateEvent != handler);
            }
            remove
            {
                _DVecadEvents_EntRotateEventHandler handler;
                _DVecadEvents_EntRotateEventHandler entRotateEvent = this.bd;
                do
                {
                    handler = entRotateEvent;
                    _DVecadEvents_EntRotateEventHandler value2 = (_DVecadEvents_EntRotateEventHandler) Delegate.Remove(handler, value);
                    entRotateEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_EntRotateEventHandler>(ref this.bd, value2, handler);
                }
                while (entRotateEvent != handler);
            }
        }

        /// <summary>
        /// Kept in be, distinct from the at field of CEntScale, so removing a handler here never
        /// touches the other list.
        /// </summary>
        public event _DVecadEvents_EntScaleEventHandler EntScale
        {
            add
            {
                _DVecadEvents_EntScaleEventHandler handler;
                _DVecadEvents_EntScaleEventHandler entScaleEvent = this.be;
                do
                {
                    handler = entScaleEvent;
                    _DVecadEvents_EntScaleEventHandler value2 = (_DVecadEvents_EntScaleEventHandler) Delegate.Combine(handler, value);
                    entScaleEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_EntScaleEventHandler>(ref this.be, value2, handler);
                }
                while (entScaleEvent != handler);
            }
            remove
            {
                _DVecadEvents_EntScaleEventHandler handler;
                _DVecadEvents_EntScaleEventHandler entScaleEvent = this.be;
                do
                {
                    handler = entScaleEvent;
                    // If be held only value, the result is null and the event is left with no
                    // subscribers.
                    _DVecadEvents_EntScaleEventHandler value2 = (_DVecadEvents_EntScaleEventHandler) Delegate.Remove(handler, value);
                    entScaleEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_EntScaleEventHandler>(ref this.be, value2, handler);
                }
                while (entScaleEvent != handler);
            }
        }

        /// <summary>
        /// Kept in bf. A remove that races with an add of the same handler leaves it present or
        /// absent depending on which swap lands first.
        /// </summary>
        public event _DVecadEvents_MouseWheelEventHandler MouseWheelEvent
        {
            add
            {
                _DVecadEvents_MouseWheelEventHandler handler;
                _DVecadEvents_MouseWheelEventHandler mouseWheelEvent = this.bf;
                do
                {
                    handler = mouseWheelEvent;
                    _DVecadEvents_MouseWheelEventHandler value2 = (_DVecadEvents_MouseWheelEventHandler) Delegate.Combine(handler, value);
                    mouseWheelEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_MouseWheelEventHandler>(ref this.bf, value2, handler);
                }
                while (mouseWheelEvent != handler);
            }
            remove
            {
                _DVecadEvents_MouseWheelEventHandler handler;
                _DVecadEvents_MouseWheelEventHandler mouseWheelEvent = this.bf;
                do
                {
                    handler = mouseWheelEvent;
                    _DVecadEvents_MouseWheelEventHandler value2 = (_DVecadEvents_MouseWheelEventHandler) Delegate.Remove(handler, value);
                    mouseWheelEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_MouseWheelEventHandler>(ref this.bf, value2, handler);
                }
                while (mouseWheelEvent != handler);
            }
        }

        /// <summary>
        /// Kept in bg, the last of the event fields. Its accessors follow the same read, rebuild,
        /// swap and retry steps as every other event here.
        /// </summary>
        public event _DVecadEvents_BlockCreateEventHandler BlockCreate
        {
            add
            {
                _DVecadEvents_BlockCreateEventHandler handler;
                _DVecadEvents_BlockCreateEventHandler blockCreateEvent = this.bg;
                do
                {
                    handler = blockCreateEvent;
                    // An added handler lands at the end of bg's list, after all earlier
                    // subscribers.
                    _DVecadEvents_BlockCreateEventHandler value2 = (_DVecadEvents_BlockCreateEventHandler) Delegate.Combine(handler, value);
                    blockCreateEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_BlockCreateEventHandler>(ref this.bg, value2, handler);
                }
                while (blockCreateEvent != handler);
            }
            remove
            {
                _DVecadEvents_BlockCreateEventHandler handler;
                _DVecadEvents_BlockCreateEventHandler blockCreateEvent = this.bg;
                do
                {
                    handler = blockCreateEvent;
                    _DVecadEvents_BlockCreateEventHandler value2 = (_DVecadEvents_BlockCreateEventHandler) Delegate.Remove(handler, value);
                    blockCreateEvent = System.Threading.Interlocked.CompareExchange<_DVecadEvents_BlockCreateEventHandler>(ref this.bg, value2, handler);
                }
                while (blockCreateEvent != handler);
            }
        }

        /// <summary>
        /// Forwards to ocx without changes: hDisp and idLayer are passed through as given, and the
        /// integer ocx returns is handed back without checks or conversion. Because the method is
        /// virtual, a subclass can replace this forwarding.
        /// </summary>
        public virtual int DisplaySetActivePage(int hDisp, int idLayer)
        {
            // A null ocx means there is no interface to call. Failing here turns what would
            // otherwise be a NullReferenceException into the AxHost-specific exception.
            if (this.ocx == null)
            {
                // The exception carries the method name and MethodInvoke, so a caller catching
                // InvalidActiveXStateException can tell which call was made at the wrong time.
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DisplaySetActivePage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Nothing here catches exceptions, so any thrown by ocx.DisplaySetActivePage reaches
            // the caller.
            return this.ocx.DisplaySetActivePage(hDisp, idLayer);
        }
    }
}
