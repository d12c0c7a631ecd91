using System;
using System.Text.RegularExpressions;

namespace SqlConverter.DataController {
    /// <summary>
    /// 정규표현식으로 RAISERROR를 수정하는 클래스.
    /// </summary>
    public class Engine {

        /// <summary>
        /// 정규표현식 결과 상태 값.
        /// </summary>
        public enum REGEX_TYPE {
            /// <summary>
            /// 대상 아님.
            /// </summary>
            OK,
            /// <summary>
            /// 대상.
            /// </summary>
            RaiserrorError,
            /// <summary>
            /// 수정됨.
            /// </summary>
            RaiserrorFixed
        };

        //RAISERROR의 필요 매개변수들을 정규식으로 추출한다.
        string regexString = @"(?<COMMENT>--.*?){0,1}RAISERROR(?:[\s\t]+?|[\s\t]*?--.*?(?:\r\n|\r|\n))[\s\t]*?(?<ERROR_CD>@.+|\d+)(?:[\s\t]*?--.*?(?:\r\n|\r|\n)[\s\t]*?|[\s\t]+?)(?<MSG>(?:@[^\s\t]+)|(?:'.+')).*?(?:\r\n|\r|\n|\s|$$)";

        public Engine() {
        }

        /// <summary>
        /// 주어진 문자열의 RAISERROR의 문법오류 확인.
        /// 
        /// [참고] COMMENT가 존재한다면, 이미 수정된 필드임.
        /// </summary>
        /// <param name="content">파일 저체 내용</param>
        /// <returns>문법오류의 결과값</returns>
        public REGEX_TYPE IsErrorRAISERROR(string content) {
            // Pattern whitespace is ignored, so the literal spaces in the pattern carry no
            // meaning; only the bracketed classes match whitespace.
            Regex r = new Regex(regexString, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
            MatchCollection mc = r.Matches(content);//모두 매칭하기
            bool isFixed = false;

            foreach (Match m in mc) {
                if (m.Success) {
                    //COMMENT의 경우 있을 수도 있고 없을 수도 있다.
                    if (!string.IsNullOrEmpty(m.Groups["COMMENT"].Value)
                        || m.Groups["COMMENT"].Value.Contains("자동화 변경[RAISERROR]")) {
                        isFixed = true;
                        continue;
                    }
                    // One unconverted statement is enough; the rest of the content is not scanned.
                    return REGEX_TYPE.RaiserrorError;
                }
            }

            // Content whose matches were all converted yields RaiserrorFixed; empty content or
            // content with no matches yields OK.
            return isFixed ? REGEX_TYPE.RaiserrorFixed : REGEX_TYPE.OK;
        }

        /// <summary>
        /// raiserror의 변경 치환 사항.
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public string ModifyRaiserror(string content) {
            Regex regex = new Regex(regexString, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
            return regex.Replace(content, new MatchEvaluator(MatchEvaluatorRaiserror));
        }

        /// <summary>
        /// Raiserror 수정 사항 기술.
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        private string MatchEvaluatorRaiserror(Match match) {
            // Matches already carrying a line comment are returned unchanged, so running the
            // conversion twice does not rewrap them.
            if (match.Groups["COMMENT"].Value.Contains("--"))
                return match.Value;
            else {
                //개행 문자 제거.
                string msg = match.Groups["MSG"].Value.Replace("\r", "").Replace("\n", "");
                // A trailing semicolon would end up inside the parentheses, so it is removed from
                // the message.
                if(msg.EndsWith(";"))
                    msg = msg.TrimEnd(';');

                // The new statement always uses severity 16 and state 1, and the old text is kept
                // on one line in the trailing comment so the statement stays a single line.
                return string.Format(@"RAISERROR({0}, 16, 1) -- {1}:자동화 변경[RAISERROR], 변경전:{2}"
                    + "\r\n"
                    , msg
                    , DateTime.Today.ToString("yyyy'/'MM'/'dd")
                    , match.Value.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " "));
            }
        }
    }
}
