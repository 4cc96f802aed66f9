/*
 * Hosts an ActiveX control, named by its class identifier, inside a Windows Forms AxHost, and
 * exposes the control's callbacks as ordinary .NET events. The constructor gives the identifier to
 * AxHost, which creates the COM object, and registers an about-box callback. Each public event has
 * a private delegate field behind it. Its add and remove accessors replace that field through a
 * compare-and-swap loop, so handlers can be attached or detached from several threads without
 * taking a lock. Fields for the COM interface, an event multicaster and a connection-point cookie
 * sit beside the handler fields.
 */
namespace AxVECAD_OCXLibx64
{
    [System.Windows.Forms.AxHost.ClsidAttribute("{2de52d6e-fbd2-43bd-82c7-11c099216131}")]
    [System.ComponentModel.DesignTimeVisible(true)]
    [System.ComponentModel.DefaultEvent("RegenEvent")]
    public partial class AxVecad : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Holds the hosted control through its _DVecad COM interface. As a reference field it
        /// starts out null until something assigns it.
        /// </summary>
        private VECAD_OCXLibx64._DVecad ocx;

        /// <summary>
        /// Multicaster instance of type AxVecadEventMulticaster, one per host. It is null until
        /// assigned.
        /// </summary>
        private AxVecadEventMulticaster eventMulticaster;

        /// <summary>
        /// AxHost.ConnectionPointCookie ties a sink object to a COM object's connection point, and
        /// its Disconnect method detaches that sink again. The field is null while no such
        /// connection is held.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// Handler chain for RegenEvent. Null means there is no subscriber. A non-null value is an
        /// immutable multicast delegate, which the accessors below replace whole rather than edit
        /// in place.
        /// </summary>
        private _DVecadEvents_RegenEventHandler _DVecadEvents_RegenEventEvent;

        /// <summary>
        /// Handler chain behind the public LoadSave event. The field name keeps the Event suffix
        /// although the public name drops it, so a search by the public name will not find this
        /// field.
        /// </summary>
        private _DVecadEvents_LoadSaveEventHandler _DVecadEvents_LoadSaveEventEvent;

        /// <summary>
        /// Handler chain behind PaintEvent. It is written only by that event's two accessors in
        /// this class.
        /// </summary>
        private _DVecadEvents_PaintEventHandler _DVecadEvents_PaintEventEvent;

        /// <summary>
        /// Handler chain for the Distance event. It starts null, like every handler field here.
        /// </summary>
        private _DVecadEvents_DistanceEventHandler _DVecadEvents_DistanceEventEvent;

        private _DVecadEvents_AreaEventHandler _DVecadEvents_AreaEventEvent;

        private _DVecadEvents_DrawImageEventHandler _DVecadEvents_DrawImageEventEvent;

        private _DVecadEvents_SaveDibEventHandler _DVecadEvents_SaveDibEventEvent;

        /// <summary>
        /// Typed as plain System.EventHandler, unlike its neighbours, so SelCodepage handlers use
        /// the standard (object sender, EventArgs e) signature.
        /// </summary>
        private System.EventHandler _DVecadEvents_SelCodepageEvent;

        private _DVecadEvents_FontReplaceEventHandler _DVecadEvents_FontReplaceEventEvent;

        private _DVecadEvents_PromptEventHandler _DVecadEvents_PromptEventEvent;

        private _DVecadEvents_SelPageEventHandler _DVecadEvents_SelPageEventEvent;

        /// <summary>
        /// Handler chains for the mouse and key callbacks. These fields are separate from the mouse
        /// and key events that Control already provides.
        /// </summary>
        private _DVecadEvents_MouseMoveEventHandler _DVecadEvents_MouseMoveEventEvent;

        private _DVecadEvents_MouseDownEventHandler _DVecadEvents_MouseDownEventEvent;

        private _DVecadEvents_MouseUpEventHandler _DVecadEvents_MouseUpEventEvent;

        private _DVecadEvents_KeyDownEventHandler _DVecadEvents_KeyDownEventEvent;

        private _DVecadEvents_EntChangeEventHandler _DVecadEvents_EntChangeEventEvent;

        private _DVecadEvents_EntCreateEventHandler _DVecadEvents_EntCreateEventEvent;

        private _DVecadEvents_ExecuteEventHandler _DVecadEvents_ExecuteEventEvent;

        private _DVecadEvents_GripDragEventHandler _DVecadEvents_GripDragEventEvent;

        private _DVecadEvents_GripMoveEventHandler _DVecadEvents_GripMoveEventEvent;

        private _DVecadEvents_CmdStartEventHandler _DVecadEvents_CmdStartEventEvent;

        private _DVecadEvents_CmdLBDownEventHandler _DVecadEvents_CmdLBDownEventEvent;

        private _DVecadEvents_CmdFinishEventHandler _DVecadEvents_CmdFinishEventEvent;

        private _DVecadEvents_EntSelectEventHandler _DVecadEvents_EntSelectEventEvent;

        private _DVecadEvents_MouseDblClkEventHandler _DVecadEvents_MouseDblClkEventEvent;

        /// <summary>
        /// Each field from here to the end of the list follows the same pattern: it holds one
        /// callback's handler chain and starts out null.
        /// </summary>
        private _DVecadEvents_ViewEventHandler _DVecadEvents_ViewEventEvent;

        private _DVecadEvents_EngraveEventHandler _DVecadEvents_EngraveEventEvent;

        private _DVecadEvents_EntEraseEventHandler _DVecadEvents_EntEraseEventEvent;

        private _DVecadEvents_EntMoveEventHandler _DVecadEvents_EntMoveEventEvent;

        private _DVecadEvents_CEntGetNameEventHandler _DVecadEvents_CEntGetNameEventEvent;

        private _DVecadEvents_CEntGetPropsEventHandler _DVecadEvents_CEntGetPropsEventEvent;

        private _DVecadEvents_CEntPutPropEventHandler _DVecadEvents_CEntPutPropEventEvent;

        private _DVecadEvents_CEntGetExtsEventHandler _DVecadEvents_CEntGetExtsEventEvent;

        private _DVecadEvents_CEntNumGripsEventHandler _DVecadEvents_CEntNumGripsEventEvent;

        private _DVecadEvents_CEntGetGripEventHandler _DVecadEvents_CEntGetGripEventEvent;

        private _DVecadEvents_CEntMoveGripEventHandler _DVecadEvents_CEntMoveGripEventEvent;

        private _DVecadEvents_CEntMoveEventHandler _DVecadEvents_CEntMoveEventEvent;

        private _DVecadEvents_CEntRotateEventHandler _DVecadEvents_CEntRotateEventEvent;

        private _DVecadEvents_CEntScaleEventHandler _DVecadEvents_CEntScaleEventEvent;

        private _DVecadEvents_CEntMirrorEventHandler _DVecadEvents_CEntMirrorEventEvent;

        private _DVecadEvents_CEntDisplayEventHandler _DVecadEvents_CEntDisplayEventEvent;

        private _DVecadEvents_EntLoadEventHandler _DVecadEvents_EntLoadEventEvent;

        private _DVecadEvents_EntCopyEventHandler _DVecadEvents_EntCopyEventEvent;

        private _DVecadEvents_CCmdExecuteEventHandler _DVecadEvents_CCmdExecuteEventEvent;

        private _DVecadEvents_CCmdMouseMoveEventHandler _DVecadEvents_CCmdMouseMoveEventEvent;

        private _DVecadEvents_LevelProgressEventHandler _DVecadEvents_LevelProgressEventEvent;

        private _DVecadEvents_MouseSnapEventHandler _DVecadEvents_MouseSnapEventEvent;

        private _DVecadEvents_PolyFillEventHandler _DVecadEvents_PolyFillEventEvent;

        private _DVecadEvents_EntRotateEventHandler _DVecadEvents_EntRotateEventEvent;

        private _DVecadEvents_EntScaleEventHandler _DVecadEvents_EntScaleEventEvent;

        private _DVecadEvents_MouseWheelEventHandler _DVecadEvents_MouseWheelEventEvent;

        private _DVecadEvents_BlockCreateEventHandler _DVecadEvents_BlockCreateEventEvent;

        /// <summary>
        /// Passes the class identifier to AxHost, which uses it to create the COM object. The same
        /// identifier appears in the ClsidAttribute on the class, so the two strings must be kept
        /// identical.
        /// </summary>
        public AxVecad() : 
                base("2de52d6e-fbd2-43bd-82c7-11c099216131")
        {
            // Registers this.AboutBox with AxHost so that AxHost.ShowAboutBox has a method to
            // call. Without this delegate, AxHost has nothing to invoke for the about box.
            this.SetAboutBoxDelegate(new System.Windows.Forms.AxHost.AboutBoxDelegate(this.AboutBox));
        }

        /// <summary>
        /// Public event for the Regen callback. It is also the event named in DefaultEvent, so a
        /// designer double-click generates a handler for this one. Both accessors replace the
        /// backing field with a compare-and-swap loop instead of a lock.
        /// </summary>
        public event _DVecadEvents_RegenEventHandler RegenEvent {
            // Runs an optimistic loop: it builds a new handler chain from a snapshot and publishes
            // it only if no other thread changed the field in the meantime.
            add {
                // The three locals hold the value last seen in the field, the snapshot the new
                // chain is built from, and the candidate chain to publish.
                _DVecadEvents_RegenEventHandler current;
                _DVecadEvents_RegenEventHandler previous;
                _DVecadEvents_RegenEventHandler updated;
                // The field is read once, before the loop. Every later round takes its snapshot
                // from what CompareExchange returned, so no further read is needed.
                current = this._DVecadEvents_RegenEventEvent;
                do {
                    // Fixing the snapshot here gives CompareExchange the exact reference it must
                    // still find in the field for the swap to succeed.
                    previous = current;
                    // Delegate.Combine returns a new delegate and leaves the old one untouched.
                    // With a null snapshot it returns value itself, so the first subscriber
                    // becomes the whole chain. The cast restores the handler type, because Combine
                    // returns Delegate.
                    updated = ((_DVecadEvents_RegenEventHandler)(System.Delegate.Combine(previous, value)));
                    // CompareExchange writes updated only if the field still holds previous, and
                    // it returns whatever the field held. Example: threads adding A and B both see
                    // null. The first swaps null for A. The second finds A instead of null, loops
                    // with previous = A and publishes A+B, so neither handler is lost.
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_RegenEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            // Remove uses the same retry loop, with Delegate.Remove in place of Combine.
            remove {
                _DVecadEvents_RegenEventHandler current;
                _DVecadEvents_RegenEventHandler previous;
                _DVecadEvents_RegenEventHandler updated;
                // The snapshot may be null when nothing is subscribed. Remove then returns null,
                // the swap writes null over null, and the loop ends after one pass.
                current = this._DVecadEvents_RegenEventEvent;
                do {
                    previous = current;
                    // Delegate.Remove builds a new chain without the last occurrence of value. If
                    // value was the only handler, the result is null, which returns the event to
                    // its unsubscribed state.
                    updated = ((_DVecadEvents_RegenEventHandler)(System.Delegate.Remove(previous, value)));
                    // If another thread changed the field after the snapshot, the returned value
                    // differs from previous, and the removal is recomputed against the newer
                    // chain.
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_RegenEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Public LoadSave event, stored in _DVecadEvents_LoadSaveEventEvent. The accessor pair
        /// repeats the RegenEvent scheme step for step.
        /// </summary>
        public event _DVecadEvents_LoadSaveEventHandler LoadSave {
            add {
                _DVecadEvents_LoadSaveEventHandler current;
                _DVecadEvents_LoadSaveEventHandler previous;
                _DVecadEvents_LoadSaveEventHandler updated;
                // The starting snapshot may already hold several handlers added by earlier
                // subscriptions.
                current = this._DVecadEvents_LoadSaveEventEvent;
                do {
                    previous = current;
                    // Adding the same handler twice is allowed. Combine appends a second entry,
                    // and that handler then runs twice each time the chain is invoked.
                    updated = ((_DVecadEvents_LoadSaveEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_LoadSaveEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            // Unsubscribes one handler from LoadSave through the same retry loop.
            remove {
                _DVecadEvents_LoadSaveEventHandler current;
                _DVecadEvents_LoadSaveEventHandler previous;
                _DVecadEvents_LoadSaveEventHandler updated;
                current = this._DVecadEvents_LoadSaveEventEvent;
                do {
                    previous = current;
                    // When a handler was added twice, one removal takes out only the later entry.
                    // The handler keeps running once until it is removed again.
                    updated = ((_DVecadEvents_LoadSaveEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_LoadSaveEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Named PaintEvent rather than Paint. Control already defines a Paint event, and
        /// subscribing to Paint would attach to that inherited event, not to this callback.
        /// </summary>
        public event _DVecadEvents_PaintEventHandler PaintEvent {
            add {
                _DVecadEvents_PaintEventHandler current;
                _DVecadEvents_PaintEventHandler previous;
                _DVecadEvents_PaintEventHandler updated;
                current = this._DVecadEvents_PaintEventEvent;
                do {
                    previous = current;
                    // The combined chain invokes its handlers in the order they were added,
                    // because Combine appends value after the existing entries.
                    updated = ((_DVecadEvents_PaintEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_PaintEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_PaintEventHandler current;
                _DVecadEvents_PaintEventHandler previous;
                _DVecadEvents_PaintEventHandler updated;
                current = this._DVecadEvents_PaintEventEvent;
                do {
                    previous = current;
                    // Removing one PaintEvent handler leaves the others in their original relative
                    // order.
                    updated = ((_DVecadEvents_PaintEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_PaintEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Public Distance event. Its add and remove accessors publish a new chain only when the
        /// field is still unchanged since the snapshot.
        /// </summary>
        public event _DVecadEvents_DistanceEventHandler Distance {
            add {
                _DVecadEvents_DistanceEventHandler current;
                _DVecadEvents_DistanceEventHandler previous;
                _DVecadEvents_DistanceEventHandler updated;
                current = this._DVecadEvents_DistanceEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_DistanceEventHandler)(System.Delegate.Combine(previous, value)));
                    // The loop condition compares references. If they are equal, the field still
                    // held this round's snapshot, so updated is now published and the loop stops.
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_DistanceEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            // Detaches a Distance handler. Under contention it retries until its own swap lands.
            remove {
                _DVecadEvents_DistanceEventHandler current;
                _DVecadEvents_DistanceEventHandler previous;
                _DVecadEvents_DistanceEventHandler updated;
                current = this._DVecadEvents_DistanceEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_DistanceEventHandler)(System.Delegate.Remove(previous, value)));
                    // A failed swap leaves the field as the other thread wrote it. This thread's
                    // computed chain is simply dropped, and the next round starts from the
                    // returned value.
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_DistanceEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Public Area event, using the same compare-and-swap accessors as the events above.
        /// </summary>
        public event _DVecadEvents_AreaEventHandler Area {
            add {
                _DVecadEvents_AreaEventHandler current;
                _DVecadEvents_AreaEventHandler previous;
                _DVecadEvents_AreaEventHandler updated;
                current = this._DVecadEvents_AreaEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_AreaEventHandler)(System.Delegate.Combine(previous, value)));
                    // Both sides of the loop test are cast to object, so the comparison is
                    // reference identity. The delegate == operator compares invocation lists by
                    // content, and could report a different but equivalent chain as equal, ending
                    // the loop without a successful swap.
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_AreaEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            // Detaches an Area handler, checking the swap by reference identity in the same way as
            // the add accessor.
            remove {
                _DVecadEvents_AreaEventHandler current;
                _DVecadEvents_AreaEventHandler previous;
                _DVecadEvents_AreaEventHandler updated;
                current = this._DVecadEvents_AreaEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_AreaEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_AreaEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Public DrawImage event; its accessors follow the same lock-free scheme.
        /// </summary>
        public event _DVecadEvents_DrawImageEventHandler DrawImage {
            add {
                _DVecadEvents_DrawImageEventHandler current;
                _DVecadEvents_DrawImageEventHandler previous;
                _DVecadEvents_DrawImageEventHandler updated;
                current = this._DVecadEvents_DrawImageEventEvent;
                do {
                    previous = current;
                    // Combine never changes previous, so any code still holding the old chain
                    // keeps seeing the old handler set. The new handler is part only of chains
                    // read from the field after the swap.
                    updated = ((_DVecadEvents_DrawImageEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_DrawImageEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            // Detaches a DrawImage handler from the chain.
            remove {
                _DVecadEvents_DrawImageEventHandler current;
                _DVecadEvents_DrawImageEventHandler previous;
                _DVecadEvents_DrawImageEventHandler updated;
                current = this._DVecadEvents_DrawImageEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_DrawImageEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_DrawImageEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Public SaveDib event, stored in _DVecadEvents_SaveDibEventEvent.
        /// </summary>
        public event _DVecadEvents_SaveDibEventHandler SaveDib {
            add {
                _DVecadEvents_SaveDibEventHandler current;
                _DVecadEvents_SaveDibEventHandler previous;
                _DVecadEvents_SaveDibEventHandler updated;
                current = this._DVecadEvents_SaveDibEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_SaveDibEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_SaveDibEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            // Unsubscribing from SaveDib follows the same loop as the other remove accessors.
            remove {
                _DVecadEvents_SaveDibEventHandler current;
                _DVecadEvents_SaveDibEventHandler previous;
                _DVecadEvents_SaveDibEventHandler updated;
                current = this._DVecadEvents_SaveDibEventEvent;
                do {
                    previous = current;
                    // If the handler is not in the chain, Remove returns previous itself. The swap
                    // then writes the same reference back, and the loop ends after one round with
                    // the chain unchanged.
                    updated = ((_DVecadEvents_SaveDibEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_SaveDibEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Declared with System.EventHandler, so its handlers take a sender and an EventArgs. The
        /// add and remove logic is the same as for the other events.
        /// </summary>
        public event System.EventHandler SelCodepage {
            add {
                System.EventHandler current;
                System.EventHandler previous;
                System.EventHandler updated;
                current = this._DVecadEvents_SelCodepageEvent;
                do {
                    previous = current;
                    // The cast here is to System.EventHandler, matching the field's type rather
                    // than a callback-specific delegate.
                    updated = ((System.EventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_SelCodepageEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                System.EventHandler current;
                System.EventHandler previous;
                System.EventHandler updated;
                current = this._DVecadEvents_SelCodepageEvent;
                do {
                    previous = current;
                    // Removal uses the same System.EventHandler cast.
                    updated = ((System.EventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_SelCodepageEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Public FontReplace event with the shared compare-and-swap accessors.
        /// </summary>
        public event _DVecadEvents_FontReplaceEventHandler FontReplace {
            add {
                _DVecadEvents_FontReplaceEventHandler current;
                _DVecadEvents_FontReplaceEventHandler previous;
                _DVecadEvents_FontReplaceEventHandler updated;
                current = this._DVecadEvents_FontReplaceEventEvent;
                do {
                    previous = current;
                    // Passing null as value does no harm. Combine(previous, null) returns
                    // previous, so the swap writes the same chain back and the loop ends.
                    updated = ((_DVecadEvents_FontReplaceEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_FontReplaceEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_FontReplaceEventHandler current;
                _DVecadEvents_FontReplaceEventHandler previous;
                _DVecadEvents_FontReplaceEventHandler updated;
                current = this._DVecadEvents_FontReplaceEventEvent;
                do {
                    previous = current;
                    // Removing null is a no-op in the same way, because Remove(previous, null)
                    // returns previous.
                    updated = ((_DVecadEvents_FontReplaceEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_FontReplaceEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Public Prompt event; its accessors mirror those of RegenEvent.
        /// </summary>
        public event _DVecadEvents_PromptEventHandler Prompt {
            add {
                _DVecadEvents_PromptEventHandler current;
                _DVecadEvents_PromptEventHandler previous;
                _DVecadEvents_PromptEventHandler updated;
                current = this._DVecadEvents_PromptEventEvent;
                do {
                    previous = current;
                    // No lock is held between building and publishing the chain. A thread repeats
                    // only when another thread changed this same field in between. Each event has
                    // its own field, so subscribing to one event never forces retries on another.
                    updated = ((_DVecadEvents_PromptEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_PromptEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_PromptEventHandler current;
                _DVecadEvents_PromptEventHandler previous;
                _DVecadEvents_PromptEventHandler updated;
                current = this._DVecadEvents_PromptEventEvent;
                do {
                    previous = current;
                    // The removal is rebuilt on every round from the latest snapshot, so it cannot
                    // undo a handler that another thread added in the meantime.
                    updated = ((_DVecadEvents_PromptEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_PromptEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Public SelPage event, stored in _DVecadEvents_SelPageEventEvent.
        /// </summary>
        public event _DVecadEvents_SelPageEventHandler SelPage {
            add {
                _DVecadEvents_SelPageEventHandler current;
                _DVecadEvents_SelPageEventHandler previous;
                _DVecadEvents_SelPageEventHandler updated;
                current = this._DVecadEvents_SelPageEventEvent;
                do {
                    previous = current;
                    // Each round allocates a fresh delegate. When a swap fails, the chain built in
                    // that round is discarded, and a new one is built from the newer snapshot.
                    updated = ((_DVecadEvents_SelPageEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_SelPageEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_SelPageEventHandler current;
                _DVecadEvents_SelPageEventHandler previous;
                _DVecadEvents_SelPageEventHandler updated;
                current = this._DVecadEvents_SelPageEventEvent;
                do {
                    previous = current;
                    // The removal likewise allocates a new chain on each attempt; only the chain
                    // that wins the swap is kept.
                    updated = ((_DVecadEvents_SelPageEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_SelPageEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Named MouseMoveEvent so that it stays separate from Control.MouseMove. A handler
        /// attached to MouseMove would go to the inherited event, not to this callback's chain.
        /// </summary>
        public event _DVecadEvents_MouseMoveEventHandler MouseMoveEvent {
            add {
                _DVecadEvents_MouseMoveEventHandler current;
                _DVecadEvents_MouseMoveEventHandler previous;
                _DVecadEvents_MouseMoveEventHandler updated;
                current = this._DVecadEvents_MouseMoveEventEvent;
                do {
                    previous = current;
                    // Appends the handler to the MouseMoveEvent chain through the shared swap.
                    updated = ((_DVecadEvents_MouseMoveEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_MouseMoveEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_MouseMoveEventHandler current;
                _DVecadEvents_MouseMoveEventHandler previous;
                _DVecadEvents_MouseMoveEventHandler updated;
                current = this._DVecadEvents_MouseMoveEventEvent;
                do {
                    previous = current;
                    // Detaches a MouseMoveEvent handler. This leaves any Control.MouseMove
                    // subscriptions untouched, since those live elsewhere.
                    updated = ((_DVecadEvents_MouseMoveEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_MouseMoveEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// MouseDownEvent is distinct from the inherited Control.MouseDown, for the same reason as
        /// MouseMoveEvent.
        /// </summary>
        public event _DVecadEvents_MouseDownEventHandler MouseDownEvent {
            add {
                _DVecadEvents_MouseDownEventHandler current;
                _DVecadEvents_MouseDownEventHandler previous;
                _DVecadEvents_MouseDownEventHandler updated;
                current = this._DVecadEvents_MouseDownEventEvent;
                do {
                    previous = current;
                    // Adds the handler to this event's own chain, not to Control.MouseDown.
                    updated = ((_DVecadEvents_MouseDownEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_MouseDownEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_MouseDownEventHandler current;
                _DVecadEvents_MouseDownEventHandler previous;
                _DVecadEvents_MouseDownEventHandler updated;
                current = this._DVecadEvents_MouseDownEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_MouseDownEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_MouseDownEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// MouseUpEvent is likewise separate from Control.MouseUp.
        /// </summary>
        public event _DVecadEvents_MouseUpEventHandler MouseUpEvent {
            add {
                _DVecadEvents_MouseUpEventHandler current;
                _DVecadEvents_MouseUpEventHandler previous;
                _DVecadEvents_MouseUpEventHandler updated;
                current = this._DVecadEvents_MouseUpEventEvent;
                do {
                    previous = current;
                    // Builds the enlarged MouseUpEvent chain from the snapshot.
                    updated = ((_DVecadEvents_MouseUpEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_MouseUpEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_MouseUpEventHandler current;
                _DVecadEvents_MouseUpEventHandler previous;
                _DVecadEvents_MouseUpEventHandler updated;
                current = this._DVecadEvents_MouseUpEventEvent;
                do {
                    previous = current;
                    // Builds the MouseUpEvent chain minus value.
                    updated = ((_DVecadEvents_MouseUpEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_MouseUpEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// KeyDownEvent is kept apart from Control.KeyDown; each event keeps its own handlers.
        /// </summary>
        public event _DVecadEvents_KeyDownEventHandler KeyDownEvent {
            add {
                _DVecadEvents_KeyDownEventHandler current;
                _DVecadEvents_KeyDownEventHandler previous;
                _DVecadEvents_KeyDownEventHandler updated;
                current = this._DVecadEvents_KeyDownEventEvent;
                do {
                    previous = current;
                    // Combines into the KeyDownEvent chain only, never into the inherited KeyDown
                    // event.
                    updated = ((_DVecadEvents_KeyDownEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_KeyDownEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_KeyDownEventHandler current;
                _DVecadEvents_KeyDownEventHandler previous;
                _DVecadEvents_KeyDownEventHandler updated;
                current = this._DVecadEvents_KeyDownEventEvent;
                do {
                    previous = current;
                    // Removes from the KeyDownEvent chain.
                    updated = ((_DVecadEvents_KeyDownEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_KeyDownEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Public EntChange event. The handler signature comes from
        /// _DVecadEvents_EntChangeEventHandler, and the accessors reuse the lock-free pattern
        /// described for RegenEvent.
        /// </summary>
        public event _DVecadEvents_EntChangeEventHandler EntChange {
            add {
                _DVecadEvents_EntChangeEventHandler current;
                _DVecadEvents_EntChangeEventHandler previous;
                _DVecadEvents_EntChangeEventHandler updated;
                current = this._DVecadEvents_EntChangeEventEvent;
                do {
                    previous = current;
                    // The handler added here is placed after any handlers already present in the
                    // EntChange chain.
                    updated = ((_DVecadEvents_EntChangeEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_EntChangeEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_EntChangeEventHandler current;
                _DVecadEvents_EntChangeEventHandler previous;
                _DVecadEvents_EntChangeEventHandler updated;
                current = this._DVecadEvents_EntChangeEventEvent;
                do {
                    previous = current;
                    // Unsubscribing leaves the remaining EntChange handlers in the order they were
                    // added.
                    updated = ((_DVecadEvents_EntChangeEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_EntChangeEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Accessors for EntCreate. The field name _DVecadEvents_EntCreateEventEvent appears twice
        /// in each accessor, in the first read and in CompareExchange, so a rename must update all
        /// four places together.
        /// </summary>
        public event _DVecadEvents_EntCreateEventHandler EntCreate {
            add {
                _DVecadEvents_EntCreateEventHandler current;
                _DVecadEvents_EntCreateEventHandler previous;
                _DVecadEvents_EntCreateEventHandler updated;
                current = this._DVecadEvents_EntCreateEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_EntCreateEventHandler)(System.Delegate.Combine(previous, value)));
                    // The swap is the only place add writes the field, which keeps every update
                    // atomic.
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_EntCreateEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_EntCreateEventHandler current;
                _DVecadEvents_EntCreateEventHandler previous;
                _DVecadEvents_EntCreateEventHandler updated;
                current = this._DVecadEvents_EntCreateEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_EntCreateEventHandler)(System.Delegate.Remove(previous, value)));
                    // The same applies to removal: this CompareExchange is its only write.
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_EntCreateEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Exposed as ExecuteEvent; subscribers attach with ExecuteEvent += handler.
        /// </summary>
        public event _DVecadEvents_ExecuteEventHandler ExecuteEvent {
            add {
                _DVecadEvents_ExecuteEventHandler current;
                _DVecadEvents_ExecuteEventHandler previous;
                _DVecadEvents_ExecuteEventHandler updated;
                current = this._DVecadEvents_ExecuteEventEvent;
                do {
                    previous = current;
                    // Builds the ExecuteEvent chain with value appended.
                    updated = ((_DVecadEvents_ExecuteEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_ExecuteEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_ExecuteEventHandler current;
                _DVecadEvents_ExecuteEventHandler previous;
                _DVecadEvents_ExecuteEventHandler updated;
                current = this._DVecadEvents_ExecuteEventEvent;
                do {
                    previous = current;
                    // Builds the ExecuteEvent chain with value removed.
                    updated = ((_DVecadEvents_ExecuteEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_ExecuteEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Public GripDrag event. It has its own field, separate from GripMove, so a handler on one
        /// is not called for the other.
        /// </summary>
        public event _DVecadEvents_GripDragEventHandler GripDrag {
            add {
                _DVecadEvents_GripDragEventHandler current;
                _DVecadEvents_GripDragEventHandler previous;
                _DVecadEvents_GripDragEventHandler updated;
                current = this._DVecadEvents_GripDragEventEvent;
                do {
                    previous = current;
                    // Appends to the GripDrag chain only.
                    updated = ((_DVecadEvents_GripDragEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_GripDragEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_GripDragEventHandler current;
                _DVecadEvents_GripDragEventHandler previous;
                _DVecadEvents_GripDragEventHandler updated;
                current = this._DVecadEvents_GripDragEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_GripDragEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_GripDragEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Public GripMove event, independent of GripDrag.
        /// </summary>
        public event _DVecadEvents_GripMoveEventHandler GripMove {
            add {
                _DVecadEvents_GripMoveEventHandler current;
                _DVecadEvents_GripMoveEventHandler previous;
                _DVecadEvents_GripMoveEventHandler updated;
                current = this._DVecadEvents_GripMoveEventEvent;
                do {
                    previous = current;
                    // Appends to the GripMove chain only.
                    updated = ((_DVecadEvents_GripMoveEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_GripMoveEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_GripMoveEventHandler current;
                _DVecadEvents_GripMoveEventHandler previous;
                _DVecadEvents_GripMoveEventHandler updated;
                current = this._DVecadEvents_GripMoveEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_GripMoveEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_GripMoveEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Public CmdStart event. CmdStart, CmdLBDown and CmdFinish each keep their own handler
        /// chain, so subscribing to one does not subscribe to the others.
        /// </summary>
        public event _DVecadEvents_CmdStartEventHandler CmdStart {
            add {
                _DVecadEvents_CmdStartEventHandler current;
                _DVecadEvents_CmdStartEventHandler previous;
                _DVecadEvents_CmdStartEventHandler updated;
                current = this._DVecadEvents_CmdStartEventEvent;
                do {
                    previous = current;
                    // Combines value into the CmdStart chain.
                    updated = ((_DVecadEvents_CmdStartEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_CmdStartEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_CmdStartEventHandler current;
                _DVecadEvents_CmdStartEventHandler previous;
                _DVecadEvents_CmdStartEventHandler updated;
                current = this._DVecadEvents_CmdStartEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_CmdStartEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_CmdStartEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Public CmdLBDown event, with the shared compare-and-swap accessors.
        /// </summary>
        public event _DVecadEvents_CmdLBDownEventHandler CmdLBDown {
            add {
                _DVecadEvents_CmdLBDownEventHandler current;
                _DVecadEvents_CmdLBDownEventHandler previous;
                _DVecadEvents_CmdLBDownEventHandler updated;
                current = this._DVecadEvents_CmdLBDownEventEvent;
                do {
                    previous = current;
                    // Combines value into the CmdLBDown chain.
                    updated = ((_DVecadEvents_CmdLBDownEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_CmdLBDownEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_CmdLBDownEventHandler current;
                _DVecadEvents_CmdLBDownEventHandler previous;
                _DVecadEvents_CmdLBDownEventHandler updated;
                current = this._DVecadEvents_CmdLBDownEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_CmdLBDownEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_CmdLBDownEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Public CmdFinish event, separate from CmdStart.
        /// </summary>
        public event _DVecadEvents_CmdFinishEventHandler CmdFinish {
            add {
                _DVecadEvents_CmdFinishEventHandler current;
                _DVecadEvents_CmdFinishEventHandler previous;
                _DVecadEvents_CmdFinishEventHandler updated;
                current = this._DVecadEvents_CmdFinishEventEvent;
                do {
                    previous = current;
                    // Combines value into the CmdFinish chain.
                    updated = ((_DVecadEvents_CmdFinishEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_CmdFinishEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_CmdFinishEventHandler current;
                _DVecadEvents_CmdFinishEventHandler previous;
                _DVecadEvents_CmdFinishEventHandler updated;
                current = this._DVecadEvents_CmdFinishEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_CmdFinishEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_CmdFinishEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Public EntSelect event, stored in _DVecadEvents_EntSelectEventEvent.
        /// </summary>
        public event _DVecadEvents_EntSelectEventHandler EntSelect {
            add {
                _DVecadEvents_EntSelectEventHandler current;
                _DVecadEvents_EntSelectEventHandler previous;
                _DVecadEvents_EntSelectEventHandler updated;
                current = this._DVecadEvents_EntSelectEventEvent;
                do {
                    previous = current;
                    // Appends value to the EntSelect chain.
                    updated = ((_DVecadEvents_EntSelectEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_EntSelectEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_EntSelectEventHandler current;
                _DVecadEvents_EntSelectEventHandler previous;
                _DVecadEvents_EntSelectEventHandler updated;
                current = this._DVecadEvents_EntSelectEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_EntSelectEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_EntSelectEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }

        /// <summary>
        /// Named MouseDblClk. It is distinct from Control.MouseDoubleClick and Control.DoubleClick,
        /// which remain separate inherited events.
        /// </summary>
        public event _DVecadEvents_MouseDblClkEventHandler MouseDblClk {
            add {
                _DVecadEvents_MouseDblClkEventHandler current;
                _DVecadEvents_MouseDblClkEventHandler previous;
                _DVecadEvents_MouseDblClkEventHandler updated;
                current = this._DVecadEvents_MouseDblClkEventEvent;
                do {
                    previous = current;
                    // Appends value to the MouseDblClk chain.
                    updated = ((_DVecadEvents_MouseDblClkEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_MouseDblClkEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
            remove {
                _DVecadEvents_MouseDblClkEventHandler current;
                _DVecadEvents_MouseDblClkEventHandler previous;
                _DVecadEvents_MouseDblClkEventHandler updated;
                current = this._DVecadEvents_MouseDblClkEventEvent;
                do {
                    previous = current;
                    updated = ((_DVecadEvents_MouseDblClkEventHandler)(System.Delegate.Remove(previous, value)));
                    // Publishes the reduced MouseDblClk chain only if the field still holds the
                    // snapshot; otherwise the loop tries again.
                    current = System.Threading.Interlocked.CompareExchange(ref this._DVecadEvents_MouseDblClkEventEvent, updated, previous);
                }
                while (((object)current != (object)previous));
            }
        }
    }
}
