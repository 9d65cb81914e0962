local M = {}
function M:Echo(...) return self == M, ... end
function M:Load(call, name) return call({ name }) end
function M:Fail() error("boom") end
return M
