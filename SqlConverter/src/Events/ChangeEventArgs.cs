namespace SqlConverter.Events {
    /// <summary>
    /// 실행하고 난 후, 발생하는 이벤트의 인자값.
    /// </summary>
    public class ChangeEventArgs {
        /// <summary>
        /// Values are fixed at construction; the type has only getters.
        /// </summary>
        private string _contents;
        private string _name;
        private string _type;
        private int _allCount;
        private int _thisCount;
        private bool _success;

        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="contents">변경된 파일 내용</param>
        /// <param name="name">파일 이름</param>
        /// <param name="type">파일 형식</param>
        /// <param name="success">성공 여부</param>
        /// <param name="allCount">전체 파일 개수</param>
        /// <param name="thisCount">현재 순서 파일 개수</param>
        public ChangeEventArgs(string contents, string name, string type, bool success, int allCount, int thisCount) {
            // Failure events pass empty name and type with counts of 0, so only contents carries
            // the message.
            _contents = contents;
            _name = name;
            _type = type;
            _success = success;
            _allCount = allCount;
            _thisCount = thisCount;
        }

        /// <summary>
        /// 전체 개수의 값.
        /// </summary>
        public int AllCount {
            // For successful events this is the number of objects of the current kind, not of all
            // kinds.
            get { return _allCount; }
        }

        /// <summary>
        /// 현재 진행 순서의 값.
        /// </summary>
        public int ThisCount {
            // Counts from 1 within the current kind, so it equals AllCount on the last object of
            // that kind.
            get { return _thisCount; }
        }

        /// <summary>
        /// 프로시저의 Contents 값.
        /// </summary>
        public string Contents {
            get { return _contents; }
        }

        /// <summary>
        /// 프로시저의 Name 값.
        /// </summary>
        public string Name {
            get { return _name; }
        }

        /// <summary>
        /// 프로시저의 Type 값.
        /// </summary>
        public string Type {
            // P, TR or FN for successful events; empty for error messages.
            get { return _type; }
        }

        /// <summary>
        /// 성공 여부.
        /// </summary>
        public bool Success {
            get { return _success; }
        }
    }
}
