/*
 * Steps one block's land actions through numbered phases, one phase per DoUpdate call with a wait
 * between phases. AddFunctions groups delegates by phase number. DoUpdate runs the current phase's
 * delegates, advances Step, then holds until every player in GameController reports
 * IsActionCompleted. A true return means the sequence is over.
 */
using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class CLandActionController 
{
	private CBlock m_Block;
	private CPlayer m_PlayerTriggered;
	
	public const int PHASE_0 = 0;
	public const int PHASE_1 = PHASE_0 + 1;
	public const int PHASE_2 = PHASE_1 + 1;
	public const int PHASE_3 = PHASE_2 + 1;
	public const int PHASE_4 = PHASE_3 + 1;
	public const int PHASE_5 = PHASE_4 + 1;
	public const int PHASE_6 = PHASE_5 + 1;

	private int Step;
	private bool bHold;
	private Dictionary<int, List<CBlock.fnLandAction>> FunctionsByDepth;

	public CLandActionController(CBlock block, CPlayer p)
	{
		m_Block = block;
		m_PlayerTriggered = p;
		Step = PHASE_0;
	}

	public void AddFunctions(int phase, CBlock.fnLandAction del)
	{
		if(FunctionsByDepth == null)
			FunctionsByDepth = new Dictionary<int, List<CBlock.fnLandAction>>();

		List<CBlock.fnLandAction> functions = null;
		if(FunctionsByDepth.ContainsKey(phase) == false)
		{
			functions = new List<CBlock.fnLandAction>() { del };
			FunctionsByDepth.Add(phase, functions);
		}
		else
		{
			functions = FunctionsByDepth[phase];
			functions.Add(del);
			// Every function in each phase list is invoked by DoUpdate, in order.
			FunctionsByDepth[phase] = functions;
		}
	}

	public bool DoUpdate()
	{
		if(m_Block == null || m_PlayerTriggered == null)
		{
			return true;
		}

		if(!bHold)
		{
			if(FunctionsByDepth != null && FunctionsByDepth.ContainsKey(Step))
			{
				List<CBlock.fnLandAction> functions = FunctionsByDepth[Step];
				if(functions != null && functions.Count > 0)
				{
					for(int i = 0; i < functions.Count; ++i)
					{
						// A delegate that returns false ends the whole sequence at once, so later
						// delegates and phases are skipped.
						if(!functions[i].Invoke(m_Block, m_PlayerTriggered))
						{
							return true;
						}
					}
				}
			}

            // Step advances even for a phase with no delegates, so an empty phase still costs one
            // wait.
            bHold = true;
			++Step;
		}

		if(bHold)
		{
			var players = GameController.Instance.Players;
			// A null player list counts as every player having finished.
			if(players == null || players.FindAll(item => item.IsActionCompleted).Count == players.Count)
			{
				bHold = false;
			}
			else
			{
				return false;
			}
		}

		// After phase 5 runs, Step is 6, so the first call that ends that wait returns true.
		if(!bHold && Step > PHASE_5)
		{
			return true;
		}

		return false;
	}
}
