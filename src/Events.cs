using System.Collections.Generic;
using UnityEngine;

/*
 * define the events included in a game
 * */
public class Events {
	
    public class Event {           // event
        public string eventName;    // 1
        public float judgeProcess;  // EventObject's process
        public string[] chararcterNames;   // included characters
		public Conversation conversation;       // conversation to use
		public bool happened;
    }

    public class Conversation {
        public string[] pic;                // noted where,which part and when showing `dialog X`
        public int NumOfCharacter;
        public List<Dialog> dialogs;
        public int NumOfDialogs;
    }

    public class Dialog {
        /// <summary>
        /// type is one of 1 human, 2 NPC, 3 system or 4 other.
        /// </summary>
        public int type;            // 1-human 2-NPC 3-System 4-others
        public string name;
        public int NumOfSentences;
        public string[] sentences;
        public string action;
        /// <summary>
        /// record is one of 1 cannot record, 2 normal or 3 can record.
        /// </summary>
        public int record;          // 1 - cant record  2 - normal dialog     3 - can record
	}

	public static Events instance;

	public List<Event> events;					// 事件儲存庫

	// 尋找過場動畫
	// 根據使用時期aka.判斷數值aka.EM散發而有所不同
	public Event getEvent(float process){					

		foreach (var e in events) {

			// Progress values are floats, so they are matched within 0.001, and the first match in
			// list order wins.
			if (Mathf.Abs (e.judgeProcess - process) < 0.001f) {				// 如果事件的過場動畫 - 過場時的判斷數值 < 0.001(在誤差範圍內)
				
				return e;

			}

		}

		// A null result means no event for this progress, and callers must handle it.
		return null;

	}
		
}
