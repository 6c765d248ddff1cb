// Stand-in for the chat SDK's Kotlin sealed class com.prirarex.innsochat.logic.ResultWrapper<T> and its data classes
// Success<T> and Error (the Java side of the chat binding's ResultWrapper): the result of a REST call.
using StandIn.Java;
using StandIn.Jvm;

namespace StandIn.PrirarexSdk
{
    [JavaClass("com/prirarex/innsochat/logic/ResultWrapper")]
    public abstract class ResultWrapper
    {
        /// <summary>
        /// The Kotlin data class compares by its data; this stub overrides no Equals or
        /// GetHashCode, so two successes holding the same data are not equal.
        /// </summary>
        [JavaClass("com/prirarex/innsochat/logic/ResultWrapper$Success")]
        public sealed class Success : ResultWrapper
        {
            private object? _data;

            [JavaMember("<init>", "(Ljava/lang/Object;)V")]
            public Success(object? data)
            {
                _data = data;
            }

            [JavaMember("getData", "()Ljava/lang/Object;")]
            public object? getData() => _data;

            [JavaMember("setData", "(Ljava/lang/Object;)V")]
            public void setData(object? data) => _data = data;

            [JavaMember("component1", "()Ljava/lang/Object;")]
            public object? component1() => _data;

            [JavaMember("copy", "(Ljava/lang/Object;)Lcom/prirarex/innsochat/logic/ResultWrapper$Success;")]
            public Success copy(object? data) => new Success(data);
        }

        /// <summary>
        /// As with Success, the Kotlin data class would compare by its four fields; this stub keeps
        /// reference equality, so equal errors do not compare equal.
        /// </summary>
        [JavaClass("com/prirarex/innsochat/logic/ResultWrapper$Error")]
        public sealed class Error : ResultWrapper
        {
            private readonly int _httpStatus;
            private readonly string? _errorCode;
            private readonly string? _errorMessage;
            private readonly Throwable? _throwable;

            [JavaMember("<init>", "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)V")]
            public Error(int httpStatus, string? errorCode, string? errorMessage, Throwable? throwable)
            {
                _httpStatus = httpStatus;
                _errorCode = errorCode;
                _errorMessage = errorMessage;
                _throwable = throwable;
            }

            [JavaMember("getHttpStatus", "()I")]
            public int getHttpStatus() => _httpStatus;

            [JavaMember("getErrorCode", "()Ljava/lang/String;")]
            public string? getErrorCode() => _errorCode;

            [JavaMember("getErrorMessage", "()Ljava/lang/String;")]
            public string? getErrorMessage() => _errorMessage;

            [JavaMember("getThrowable", "()Ljava/lang/Throwable;")]
            public Throwable? getThrowable() => _throwable;

            [JavaMember("component1", "()I")]
            public int component1() => _httpStatus;

            [JavaMember("component2", "()Ljava/lang/String;")]
            public string? component2() => _errorCode;

            [JavaMember("component3", "()Ljava/lang/String;")]
            public string? component3() => _errorMessage;

            [JavaMember("component4", "()Ljava/lang/Throwable;")]
            public Throwable? component4() => _throwable;

            [JavaMember("copy", "(ILjava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)Lcom/prirarex/innsochat/logic/ResultWrapper$Error;")]
            public Error copy(int httpStatus, string? errorCode, string? errorMessage, Throwable? throwable) => new Error(httpStatus, errorCode, errorMessage, throwable);
        }
    }
}
