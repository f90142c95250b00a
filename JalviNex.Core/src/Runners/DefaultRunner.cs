/*
 * Runs a project one block at a time. Start checks that the boards hold exactly one Start block,
 * prepares the scripting engine, and places the runner on that block with a single frame on the
 * call stack. Each Step checks that the block at CurrentLocation can be entered from
 * PreviousLocation, runs it, and moves according to the returned LogicState; Call and Return
 * actions also push or pop a scripting scope. Stop finishes the engine and clears the current
 * position. Start must succeed before Step is called, because Step reads CurrentLocation as Start
 * left it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using JalviNex.Core.Blocks;
using MetroLog;

namespace JalviNex.Core.Runners
{
	/// <summary>
	/// Project runner.
	/// </summary>
  [System.Diagnostics.DebuggerDisplay( "{GetType().Name,nq}, {State}{State != RunnerState.Stopped ? \", \" + CurrentLocation.ToString() : \"\",nq}" )]
  public abstract class DefaultRunner : IRunner
  {
    private readonly ILogger Logger;
    protected readonly Project Project;
    /// <summary>
    /// Start seeds this stack, CallFrame pushes onto it, and callers read it through CallStack.
    /// </summary>
    private readonly Stack<StackFrame> _CallStack = new Stack<StackFrame>();

		/// <summary>
    /// Creates new runner.
		/// </summary>
    /// <param name="project">Project to execute</param>
    protected DefaultRunner( Project project, ILogger logger )
    {
      Logger = logger;
      Project = project;
      // Both locations begin as Location.Invalid, so a new runner reports no position until Start
      // sets them.
      PreviousLocation = Location.Invalid;
      CurrentLocation = Location.Invalid;
      Logger.Info( "Runner initialized." );
    }

		/// <summary>
		/// Initializes runner.
		/// </summary>
    public virtual StepError Start()
    {
      Logger.Debug( "Trying to start the project '{0}'.", Project.Name );

      // Check for errors
      var starts = Project.Boards.Sum( b => b.CountBlocks<Start>() );
      // The Start blocks on every board are counted; zero or more than one returns an error before
      // the scripting engine is prepared.
      if( starts == 0 )
      {
        Logger.Warn( "Project '{0}' does not have entry point.", Project.Name );
        return new StepError( Messages.Runner_MissingEntryPoint, "" );
      }
      else if( starts > 1 )
      {
        Logger.Warn( "Project '{0}' has too many entry points.", Project.Name );
        return new StepError( Messages.Runner_TooManyEntryPoints, "" );
      }
      
      Logger.Debug( "Preparing scripting engine." );
      // Preparation failures come back as StepErrors instead of exceptions; only a
      // UserDefinedFunctionException carries a location into the error.
      try {
        Project.ScriptingEngine.Prepare();
      }
      catch( UserDefinedFunctionException ex )
      {
        Logger.Warn( "Cannot initialize scripting engine.", ex );
        return new StepError( ex.Location, ex.Message, Messages.Runner_CannotInitializeScriptingEngine );
      }
      catch( ScriptException ex )
      {
        Logger.Warn( "Cannot initialize scripting engine.", ex );
        return new StepError( ex.Message, Messages.Runner_CannotInitializeScriptingEngine );
      }

      IBlock startBlock = null;
      // Find start block
      foreach( var board in Project.Boards )
      {
        // The boards are scanned in order, and the search ends at the first board that returns a
        // Start block.
        startBlock = board.Find<Start>(); 
        if( startBlock != null ) {
          break;
        }
      }

      // Setup runner
      CurrentLocation = startBlock.Location;
      // PreviousLocation equals the start position, so the first Step asks the Start block whether
      // it can be entered from its own position.
      PreviousLocation = startBlock.Location;
      State = RunnerState.Running;
      // Frames left from an earlier run are dropped before the entry frame is pushed.
      CallStack.Clear();
      CallStack.Push( new StackFrame( CurrentLocation ) );

      Logger.Info( "Starting project '{0}' at {1} in the board '{2}'.", Project.Name, startBlock.Location, CurrentLocation.Board.Name );
      return null;
    }

		/// <summary>
		/// Performs single step.
		/// 
		/// Runner tries to get an block from current location in order to transfer execution to new location.
        /// </summary>
    public virtual StepError Step()
    {
      // State is set back to Running on every step; it becomes Error below only when this step
      // fails.
      State = RunnerState.Running;
      StepError error = null;
      Logger.Trace( "Performing single step. Current location: {0}.", CurrentLocation );
      IBlock block = CurrentLocation.GetBlock();
      // An empty field at CurrentLocation stops the step with an error that names that location.
      if( block == null ) {
        Logger.Warn( "The field is empty." );
        error = new StepError( CurrentLocation, Messages.Runner_FieldIsEmpty, "" );
      }
      else if( block.CanEnterFrom( PreviousLocation.Position ) )
      {
        // The Finish test comes after the entry check, so Finish stops the run only when it
        // accepts entry from the previous position; Step then returns null with State Stopped.
        if( block is Finish )
        {
          Logger.Info( "Finish block encountered. Stopping." );
          Stop();
          return null;
        }

        // The block's logic receives the position it was entered from and returns an action, a
        // target location and, for a call, the function and its arguments.
        var logicState = block.Run( PreviousLocation.Position );
        if( logicState.State == ExecutionState.Error )
        {
          Logger.Warn( "Logic returned error state. Message: " + logicState.Message );
          error = new StepError( CurrentLocation, logicState.Message, Messages.Runner_CannotPerformBlockLogic );
        }
        else
        {
          error = TransferControl( logicState );
        }
      }
      else
      {
        Logger.Warn( "Cannot transfer the execution to the next block." );
        error = new StepError( CurrentLocation, Messages.Runner_CannotTransferExecution, "" );
      }
      if( error != null ) {
        State = RunnerState.Error;
      }
      return error;
    }

		/// <summary>
		/// Stops execution.
		/// </summary>
    public virtual void Stop()
    {
      // The engine is finished first, then the last position moves into PreviousLocation so it
      // stays readable while CurrentLocation becomes Invalid.
      Project.ScriptingEngine.Finish();
      State = RunnerState.Stopped;
      PreviousLocation = CurrentLocation;
      CurrentLocation = Location.Invalid;
      Logger.Info( "Execution stopped." );
    }

    #region Private methods

    // Transfers the execution to next block at new location. Works as core function for any block.
    private StepError TransferControl( LogicState logicState )
    {
      // Only a negative X or Y is rejected at this point, and the runner stays where it is.
      if( logicState.Location.Position.X < 0 ||logicState.Location.Position.Y < 0 ) {
        return new StepError( CurrentLocation, Messages.Runner_OutOfBoard, "" );
      }
      // Return and Call have their own handlers; any other action is a plain move, in which the
      // old current location becomes the previous one.
      switch( logicState.Action )
      {
        case LogicAction.Return:
          return ReturnFrame( logicState );
        case LogicAction.Call:
          return CallFrame( logicState );
        default:
          Logger.Debug( "Transferring the execution to {0}.", logicState.Location );
          PreviousLocation = CurrentLocation;
          CurrentLocation = logicState.Location;
          return null;
      }
    }

    /// <summary>
    /// The runner moves to the return target before checking it, so on error CurrentLocation
    /// already points at the rejected target. The target must hold a FunctionCall block, and on
    /// success the scope pushed by CallFrame is popped.
    /// </summary>
    private StepError ReturnFrame( LogicState logicState )
    {
      Logger.Debug( "Return frame, returning from call to {0} back to {1}.", CurrentLocation, logicState.Location );
      PreviousLocation = CurrentLocation;
      CurrentLocation = logicState.Location;
      var block = CurrentLocation.GetBlock();
      if( !( block is FunctionCall ) )
      {
        Logger.Warn( "Invalid return location at {0}.", CurrentLocation );
        return new StepError( CurrentLocation, Messages.Runner_InvalidReturnLocation, "" );
      }
      Project.ScriptingEngine.PopScope();
      return null;
    }

    /// <summary>
    /// A new scope is pushed and each function parameter is bound by index: a function with
    /// parameters a and b called with 2 and 5 gets a = 2 and b = 5. The frame records the target
    /// and the caller's location, and PreviousLocation is set to the target, as in Start.
    /// </summary>
    private StepError CallFrame( LogicState logicState )
    {
      Logger.Debug( "Calling function {0}(location: {1}) with {2} arguments.", logicState.Function.Name, logicState.Location, logicState.CallParameters.Length );
      Function f = logicState.Function;
      Project.ScriptingEngine.PushNewScope();
      for( int i = 0; i < f.Parameters.Count; i++ )
      {
        Project.ScriptingEngine.GetOrCreateVariable( f.Parameters[ i ] ).Value = logicState.CallParameters[ i ];
      }
      CallStack.Push( new StackFrame( logicState.Location, CurrentLocation ) );
      PreviousLocation = logicState.Location;
      CurrentLocation = logicState.Location;
      return null;
    }

    #endregion

    /// <summary>
    /// Has the execution been stopped (for example, because of an error)?
    /// </summary>
    public RunnerState State { get; private set; }

    /// <summary>
    /// Location on board, from which was the current block reached.
    /// </summary>
    public Location PreviousLocation { get; private set; }

    /// <summary>
    /// Current location (board + block coordinates (position)) on board, that is used for block execution.
    /// </summary>
    public Location CurrentLocation { get; private set; }
        
    /// <summary>
    /// Returns call stack
    /// </summary>
    public Stack<StackFrame> CallStack
    {
      get { return _CallStack; }
    }
  }
}
